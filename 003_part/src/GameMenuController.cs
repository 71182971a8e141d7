/*
 * In-game menu controller, held in a static singleton, that shows and hides the popups and button
 * panels of a board game. Each frame, Update first handles a pending scene load. If none is
 * pending, it handles the Escape key and then acts on the button name that InputManager reports as
 * clicked. At most one of the three position panels is shown at a time, and whichever is active
 * decides how clickOnLandEvent responds to a click on a land. isPopupActive is the shared check
 * that blocks land clicks and chooses what Escape does.
 */
using UnityEngine;

public class GameMenuController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read through the static instance property, so static helpers such as
    /// showMiniInfo work only after Awake has run.
    /// </summary>
    private static GameMenuController _instance;
    public Popups popups;
    public Panels positionPanels;
    public MiniInfoScript miniInfo;
    public GameObject rollButton;
    public GameObject endTurnButton;
    public GameObject bankruptButton;
    public GameObject[] playerActionButtons;

    /// <summary>
    /// Set by loadScene and cleared by Update once the load starts, so the loading page is shown
    /// before the level load is requested.
    /// </summary>
    private bool isLoadingScene = false;
    private string newScreen;

    public static GameMenuController instance
    {
        get { return _instance; }
    }

    [System.Serializable]
    public struct Popups
    {
        /// <summary>
        /// The Popups and Panels structs are serializable so their GameObject references can be
        /// assigned in the Inspector.
        /// </summary>
        public GameObject gameUI;
        public GameObject startMenu;
        public GameObject queueMenu;
        public GameObject pauseMenu;
        public GameObject buyMenu;
        public GameObject auctionMenu;
        public GameObject tradeMenu;
        public GameObject tradeInfoMenu;
        public GameObject landInfoMenu;
        public GameObject mortgageMenu;
        public GameObject buildMenu;
        public GameObject infoMenu;
        public GameObject jailMenu;
        public GameObject bankruptMenu;
        public GameObject winLooseMenu;
        public GameObject loadingPage;
    }

    [System.Serializable]
    public struct Panels
    {
        public GameObject mainButtonsPanel;
        public GameObject mortgagePanel;
        public GameObject buildPanel;
    }

    void Awake()
    {
        // GetComponent returns this same component, so _instance is this controller.
        _instance = GetComponent<GameMenuController>();
        popups.startMenu.SetActive(true);
        // Hides the action buttons and also all three position panels, so the game starts with
        // only the start menu visible.
        hidePlayerActionButtons();
    }

    void Update()
    {
        // The pending load takes the whole frame: UI is swapped for the loading page, the load is
        // started, and the early return skips input handling for that frame.
        if (isLoadingScene)
        {
            popups.gameUI.SetActive(false);
            popups.pauseMenu.SetActive(false);
            popups.loadingPage.SetActive(true);
            lateOpenScene();
            isLoadingScene = false;
            return;
        }

        backButtonHandler();

        // clickedButton is matched against GameObject names, so renaming a button in the scene
        // breaks its case here.
        switch (InputManager.clickedButton)
        {
            case "PauseButton":
                if (popups.pauseMenu.activeSelf)
                {
                    SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                    popups.pauseMenu.SetActive(false);
                }
                else
                {
                    SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                    popups.pauseMenu.SetActive(true);
                }
                break;
            // The digit in each trade button name is the player index passed to
            // TradeMenuScript.setupClean before the trade menu opens.
            case "TradeButton0":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                TradeMenuScript.setupClean(0);
                popups.tradeMenu.SetActive(true);
                break;
            case "TradeButton1":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                TradeMenuScript.setupClean(1);
                popups.tradeMenu.SetActive(true);
                break;
            case "TradeButton2":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                TradeMenuScript.setupClean(2);
                popups.tradeMenu.SetActive(true);
                break;
            case "TradeButton3":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                TradeMenuScript.setupClean(3);
                popups.tradeMenu.SetActive(true);
                break;
            case "BuildButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                showPositionPanel(positionPanels.buildPanel);
                // While the build or mortgage panel is open, the action buttons are hidden; the
                // matching finish button restores the main panel and the buttons.
                hidePlayerActionButtonsOnly();
                break;
            case "BuildFinishButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                showPositionPanel(positionPanels.mainButtonsPanel);
                showPlayerActionButtonsOnly();
                break;
            case "MortgageButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                showPositionPanel(positionPanels.mortgagePanel);
                hidePlayerActionButtonsOnly();
                break;
            case "MortgageFinishButton":
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                showPositionPanel(positionPanels.mainButtonsPanel);
                showPlayerActionButtonsOnly();
                break;
        }
    }

    public void clickOnLandEvent(int landId)
    {
        // Land clicks are ignored while any popup is open or when the current player is not the
        // human player.
        if (isPopupActive() || PawnController.getCurrentPlayerIndex() != PawnController.humanId)
        {
            return;
        }
        if (positionPanels.mainButtonsPanel.activeSelf)
        {
            SoundEffects.playSound(SoundEffects.instance.buttonClick);
            LandInfoMenu.setup(landId);
            popups.landInfoMenu.SetActive(true);
        }
        else if (positionPanels.buildPanel.activeSelf)
        {
            // A land opens the build menu only if the human owns it, it is of type Land, it is not
            // mortgaged, and isUnmortgagedMonopoly accepts it; otherwise only the fail sound
            // plays.
            if (LandsController.instance.landObjects[landId].ownerId != PawnController.humanId ||
                LandsController.instance.landObjects[landId].type != LandScript.LandType.Land ||
                LandsController.instance.landObjects[landId].isMortgaged ||
                !LandsController.isUnmortgagedMonopoly(LandsController.instance.landObjects[landId]))
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
            }
            else
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClick);
                BuildMenuScript.setup(landId);
                popups.buildMenu.SetActive(true);
            }
        }
        else if (positionPanels.mortgagePanel.activeSelf)
        {
            // Houses are summed over the whole group, so one house anywhere in the group blocks
            // mortgaging every land in it; for example, house counts 0, 1, 0 give buildAmount 1
            // and the fail sound. Non-Land types skip the sum, so only ownership is checked for
            // them.
            int buildAmount = 0;
            if (LandsController.instance.landObjects[landId].type == LandScript.LandType.Land)
            {
                foreach (LandScript land in LandsController.getLandsByGroup(LandsController.instance.landObjects[landId].group))
                {
                    buildAmount += land.houseCount;
                }
            }
            if (LandsController.instance.landObjects[landId].ownerId != PawnController.humanId || buildAmount > 0)
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
            }
            else
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClick);
                MortgageMenuScript.setup(landId);
                popups.mortgageMenu.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Wraps Unity's Invoke, which calls the named method on this component after invokeTime
    /// seconds.
    /// </summary>
    public void invokeMethod(string method, float invokeTime)
    {
        Invoke(method, invokeTime);
    }

    /// <summary>
    /// Only records the request; Update performs the switch on the next frame.
    /// </summary>
    private void loadScene(string screen)
    {
        newScreen = screen;
        isLoadingScene = true;
    }

    private void lateOpenScene()
    {
        Application.LoadLevelAsync(newScreen);
    }

    private void backButtonHandler()
    {
        // Escape priority: close an open pause menu; quit the application from the start menu;
        // open the pause menu when no popup is showing; otherwise play the fail sound.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (popups.pauseMenu.activeSelf)
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                popups.pauseMenu.SetActive(false);
            }
            else if (popups.startMenu.activeSelf)
            {
                Application.Quit();
            }
            else if (!isPopupActive())
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClick2);
                popups.pauseMenu.SetActive(true);
            }
            else
            {
                SoundEffects.playSound(SoundEffects.instance.buttonClickFail);
            }
        }
    }

    public void showPlayerActionButtons()
    {
        showPlayerActionButtonsOnly();
        showPositionPanel(positionPanels.mainButtonsPanel);
    }

    public void hidePlayerActionButtons()
    {
        hidePlayerActionButtonsOnly();
        hidePositionPanels();
    }

    public void showPlayerActionButtonsOnly()
    {
        // Trade buttons are identified by GameObject name. TradeButton0 and TradeButton1 are shown
        // unless that player is bankrupt. TradeButton2 and TradeButton3 also need more than two or
        // three players; for example, in a three-player game TradeButton3 is never activated here
        // and keeps its current state. Every other button is always shown.
        for (int i = 0; i < playerActionButtons.Length; ++i)
        {
            if(playerActionButtons[i].name == "TradeButton0")
            {
                if (!PawnController.getPlayer(0).getModel().isBankrupt)
                {
                    playerActionButtons[i].SetActive(true);
                }
            }
            else if (playerActionButtons[i].name == "TradeButton1")
            {
                if (!PawnController.getPlayer(1).getModel().isBankrupt)
                {
                    playerActionButtons[i].SetActive(true);
                }
            }
            else if (playerActionButtons[i].name == "TradeButton2")
            {
                if (GameManager.instance.numberOfPlayers > 2 && !PawnController.getPlayer(2).getModel().isBankrupt)
                {
                    playerActionButtons[i].SetActive(true);
                }
            }
            else if (playerActionButtons[i].name == "TradeButton3")
            {
                if (GameManager.instance.numberOfPlayers > 3 && !PawnController.getPlayer(3).getModel().isBankrupt)
                {
                    playerActionButtons[i].SetActive(true);
                }
            }
            else
            {
                playerActionButtons[i].SetActive(true);
            }
        }
    }

    public void hidePlayerActionButtonsOnly()
    {
        for (int i = 0; i < playerActionButtons.Length; ++i)
        {
            playerActionButtons[i].SetActive(false);
        }
    }

    private void showPositionPanel(GameObject panel)
    {
        // All three panels are hidden first, so after this call only the given panel is visible.
        hidePositionPanels();
        panel.SetActive(true);
    }
    private void hidePositionPanels()
    {
        positionPanels.mainButtonsPanel.SetActive(false);
        positionPanels.buildPanel.SetActive(false);
        positionPanels.mortgagePanel.SetActive(false);
    }

    public bool isPopupActive()
    {
        // Checks every Popups entry except gameUI and loadingPage; the first active one makes the
        // result true.
        if (popups.startMenu.activeSelf)
        {
            return true;
        }
        if (popups.queueMenu.activeSelf)
        {
            return true;
        }
        if (popups.pauseMenu.activeSelf)
        {
            return true;
        }
        if (popups.buyMenu.activeSelf)
        {
            return true;
        }
        if (popups.auctionMenu.activeSelf)
        {
            return true;
        }
        if (popups.tradeMenu.activeSelf)
        {
            return true;
        }
        if (popups.tradeInfoMenu.activeSelf)
        {
            return true;
        }
        if (popups.landInfoMenu.activeSelf)
        {
            return true;
        }
        if (popups.infoMenu.activeSelf)
        {
            return true;
        }
        if (popups.buildMenu.activeSelf)
        {
            return true;
        }
        if (popups.mortgageMenu.activeSelf)
        {
            return true;
        }
        if (popups.jailMenu.activeSelf)
        {
            return true;
        }
        if (popups.bankruptMenu.activeSelf)
        {
            return true;
        }
        if (popups.winLooseMenu.activeSelf)
        {
            return true;
        }
        return false;
    }

    public static void showMiniInfo(string text)
    {
        // Static shortcut for callers without a reference, such as PawnScript; relies on instance
        // set in Awake.
        instance.miniInfo.showInfo(text);
    }
}
