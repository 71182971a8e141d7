/*
 * Makes an object pulse in scale without end: it eases from its starting scale toward start plus
 * scaleSize, then back again. It turns around when the x component comes within 0.0005 of the
 * target.
 */
using UnityEngine;


public class SizeChangeAnimationScript : MonoBehaviour
{

    private bool back = false;
    private Vector3 startScale;
    public Vector3 scaleSize = new Vector3(0.5f, 0.5f, 0.5f);
    public float scaleSpeed = 0.1f;

    void Start()
    {
        startScale = transform.localScale;
    }

    void Update()
    {
        if (!back)
        {
            // Each frame the scale moves scaleSpeed of the remaining gap. With a gap of 0.5 and
            // speed 0.1, the gap is 0.45 after one frame, so motion slows near the target and
            // depends on frame rate.
            transform.localScale = Vector3.Lerp(transform.localScale, startScale + scaleSize, scaleSpeed);
            if (Mathf.Abs(transform.localScale.x - startScale.x - scaleSize.x) < 0.0005f)
            {
                back = true;
            }
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, startScale, scaleSpeed);
            if (Mathf.Abs(transform.localScale.x - startScale.x) < 0.0005f)
            {
                back = false;
            }
        }
    }
}
