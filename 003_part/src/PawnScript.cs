/*
 * Moves one player's pawn around a 40-square board loop and owns that player's model, created in
 * prepare from a type string. goTo and go turn a target into a forward step count through
 * setRepeatCount, then run the move coroutine. Per square, move slides the pawn along one of four
 * board edges in small hops, wraps at square 40 paying the start bonus, and finally triggers the
 * land action. goToJail lifts the pawn, slides it forward to square 10 without hops or bonus,
 * lowers it, and hands the turn back to PawnController.
 */
using UnityEngine;
using System.Collections;

public class PawnScript : MonoBehaviour
{
    /// <summary>
    /// Board square index, kept in 0 to 39 by move and set to 10 at the end of goToJail.
    /// </summary>
    private int currentPosition;
    private string type;
    private AbstractPlayer model;
    public InfoPanelScript infoPanel;
    private AudioSource audioSource;
    private int repeatCount;
    private float deltaWaitTime;
    private float deltaPosition;

    /// <summary>
    /// setRepeatCount sets deltaPosition to 1/deltaMoveCount, so with 6 each square is crossed in
    /// six sub-steps of 1/6 of a world unit.
    /// </summary>
    private int deltaMoveCount = 6; // larger value - smoother animation
    private float deltaPositionJump = 0.3f;
    private float moveStepWaitTime = 0.01f;

	void Awake () {
        audioSource = GetComponent<AudioSource>();
	}


    public void prepare(string type, int index)
    {
        // Any type other than "human" or "online" creates a RobotPlayer.
        if (type == "human")
        {
            model = new HumanPlayer();
        }
        else if (type == "online")
        {
            model = new OnlinePlayer();
        }
        else
        {
            model = new RobotPlayer();
        }
        model.setId(index);
    }

    public void activate()
    {
        this.gameObject.SetActive(true);
    }

    public IEnumerator goTo(int position)
    {
        // Always moves forward. For example, from 35 to 5 gives (40 - 35) + 5 = 10 steps. A target
        // equal to the current square gives 0 steps, but the land action still runs.
        if (position >= currentPosition)
        {
            setRepeatCount(position - currentPosition);
        }
        else
        {
            setRepeatCount((40 - currentPosition) + position);
        }
        // Waits until move finishes, while go starts the same coroutine and returns without
        // waiting.
        yield return StartCoroutine("move");
    }

    public void go(int distance)
    {
        if (distance < 0)
        {
            // A negative distance becomes a forward count. For example, -3 becomes 37 steps, so
            // the pawn can pass square 0 and collect the start bonus.
            distance = 40 + distance;
        }
        setRepeatCount(distance);
        StartCoroutine("move");
    }
    public void playSound()
    {
        audioSource.Play();
    }
    public void setRepeatCount(int repeat)
    {
        repeatCount = repeat;
        deltaPosition = 1.0f / deltaMoveCount;
    }

    public IEnumerator move()
    {
        // repeatCount is copied at the start, so a later setRepeatCount does not change a move
        // already running.
        int repeat = repeatCount;
        for (int i = 0; i < repeat; ++i)
        {
            // 0 - 9
            if (currentPosition < 10)
            {
                for (int x = 0; x < deltaMoveCount; ++x)
                {
                    animateJump(x);
                    transform.position += new Vector3(0, 0, deltaPosition);
                    yield return new WaitForSeconds(deltaWaitTime);
                }
            }
            // 10 - 19
            if (currentPosition >= 10 && currentPosition < 20)
            {
                for (int x = 0; x < deltaMoveCount; ++x)
                {
                    animateJump(x);
                    transform.position += new Vector3(deltaPosition, 0, 0);
                    yield return new WaitForSeconds(deltaWaitTime);
                }
            }
            // 20 - 29
            if (currentPosition >= 20 && currentPosition < 30)
            {
                for (int x = 0; x < deltaMoveCount; ++x)
                {
                    animateJump(x);
                    transform.position += new Vector3(0, 0, -deltaPosition);
                    yield return new WaitForSeconds(deltaWaitTime);
                }
            }
            // 30 - 39
            if (currentPosition >= 30 && currentPosition < 40)
            {
                for (int x = 0; x < deltaMoveCount; ++x)
                {
                    animateJump(x);
                    transform.position += new Vector3(-deltaPosition, 0, 0);
                    yield return new WaitForSeconds(deltaWaitTime);
                }
            }
            currentPosition++;
            if (currentPosition == 40)
            {
                // Wrapping from 39 to 0 credits the model with GameManager.bonusOnPassingStart and
                // shows a short notice.
                currentPosition = 0;
                model.addCash(GameManager.bonusOnPassingStart);
                GameMenuController.showMiniInfo("Passed Go, bonus: " + StringFormatter.formatMoney(GameManager.bonusOnPassingStart));
            }
            // One sound per square crossed.
            playSound();
            float fps = (1f / Time.deltaTime) * 0;
            float normalFps = 60;
            yield return new WaitForSeconds(moveStepWaitTime * (fps / normalFps));
        }
        moveDone();
    }

    private void moveDone()
    {
        // LandFunctions
        if (LandsController.instance.landObjects[currentPosition] != null)
        {
            // The land action runs only for squares whose landObjects entry is not null.
            model.doLandAction(currentPosition);
        }
    }

    private void animateJump(int x)
    {
        // With deltaMoveCount 6, sub-steps 0 and 1 raise the pawn, 2 and 3 keep its height, and 4
        // and 5 lower it, so each hop rises and falls 0.6 and ends at the starting height.
        if (x < deltaMoveCount / 2 - 1)
        {
            transform.position += new Vector3(0, deltaPositionJump, 0);
        }
        else if (x > deltaMoveCount / 2 && x < deltaMoveCount)
        {
            transform.position += new Vector3(0, -deltaPositionJump, 0);
        }
    }

    public IEnumerator goToJail()
    {
        // Clears the stored double-roll flag in Registry when the pawn is sent to jail.
        Registry.setInt("isDouble", 0);
        SoundEffects.playLoop(SoundEffects.instance.police, 0.15f);

        // Lifts the pawn 40 × 0.05 = 2 units; the loop after the slide lowers it by the same
        // amount.
        for (int i = 0; i < 40; ++i)
        {
            transform.position += new Vector3(0, 0.05f, 0);
            yield return new WaitForSeconds(0.002f);
        }

        // Forward distance to square 10. For example, from 25 it is (40 - 25) + 10 = 25 steps, and
        // from 4 it is 6.
        if (10 >= currentPosition)
        {
            setRepeatCount(10 - currentPosition);
        }
        else
        {
            setRepeatCount((40 - currentPosition) + 10);
        }

        float waitTime = 0.01f;
        for (int i = 0; i < repeatCount; ++i)
        {
            // Here the index is advanced before the edge is chosen, hence the ranges 1-10 through
            // 31-40, with 41 wrapping to 1. Each step picks the same edge as move does, and no
            // start bonus is paid on the way.
            currentPosition++;
            if (currentPosition == 41)
            {
                currentPosition = 1;
            }
            // 1 - 10
            if (currentPosition < 11)
            {
                for (int x = 0; x < deltaMoveCount; ++x)
                {
                    transform.position += new Vector3(0, 0, deltaPosition);
                    yield return new WaitForSeconds(waitTime);
                }
            }
            // 11 - 20
            if (currentPosition > 10 && currentPosition < 21)
            {
                for (int x = 0; x < deltaMoveCount; ++x)
                {
                    transform.position += new Vector3(deltaPosition, 0, 0);
                    yield return new WaitForSeconds(waitTime);
                }
            }
            // 21 - 30
            if (currentPosition > 20 && currentPosition < 31)
            {
                for (int x = 0; x < deltaMoveCount; ++x)
                {
                    transform.position += new Vector3(0, 0, -deltaPosition);
                    yield return new WaitForSeconds(waitTime);
                }
            }
            // 31 - 40
            if (currentPosition > 30 && currentPosition < 41)
            {
                for (int x = 0; x < deltaMoveCount; ++x)
                {
                    transform.position += new Vector3(-deltaPosition, 0, 0);
                    yield return new WaitForSeconds(waitTime);
                }
            }
        }

        for (int i = 0; i < 40; ++i)
        {
            transform.position -= new Vector3(0, 0.05f, 0);
            yield return new WaitForSeconds(0.002f);
        }

        // The position is forced to 10 regardless of the loop, then the police loop stops and
        // PawnController is told the turn is over.
        currentPosition = 10;
        SoundEffects.stopLoop();
        PawnController.instance.turnCompleted();
    }

    public AbstractPlayer getModel()
    {
        return model;
    }

    public int getCurrentPosition()
    {
        return currentPosition;
    }
}
