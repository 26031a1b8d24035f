/*
 * Drives the pause menu's two-step confirmation. Restart and Exit first only switch the menu to a
 * confirm state and remember which was chosen, and Update then swaps the resume, restart and exit
 * buttons for yes and no. Yes calls Confirm, which re-enters Restart or Exit in the confirm state.
 * That second pass saves the high score, finishes the level, and reloads the scene or loads the
 * menu. No resets both states.
 */
using UnityEngine;

public class InGameMenu : MonoBehaviour {

    public tk2dUIItem resumeButton;
    public tk2dUIItem restartButton;
    public tk2dUIItem exitButton;
    public tk2dUIItem yesButton;
    public tk2dUIItem noButton;

    /// <summary>
    /// Records which action the yes button will carry out. With None, Confirm acts like Decline.
    /// </summary>
    public enum SelectionState { None, Restart, Exit }
    private SelectionState selectionState;


    private enum ConfirmState { Confirm, Selection }
    /// <summary>
    /// Selection shows the resume, restart and exit buttons, and Confirm shows yes and no. Update
    /// applies this every frame.
    /// </summary>
    private ConfirmState confirmState = ConfirmState.Selection;

    public void OnEnable()
    {
        resumeButton.OnClick += Resume;
        restartButton.OnClick += Restart;
        exitButton.OnClick += Exit;
        yesButton.OnClick += Confirm;
        noButton.OnClick += Decline;
        // Only the confirm state is reset here, so reopening the menu shows the main buttons,
        // while selectionState keeps its last value.
        confirmState = ConfirmState.Selection;
    }

    public void OnDisable()
    {
        resumeButton.OnClick -= Resume;
        restartButton.OnClick -= Restart;
        exitButton.OnClick -= Exit;
        yesButton.OnClick -= Confirm;
        noButton.OnClick -= Decline;
    }

    public void OnDestroy()
    {
        // Repeats the OnDisable removals. Removing a delegate that is no longer subscribed does
        // nothing.
        resumeButton.OnClick -= Resume;
        restartButton.OnClick -= Restart;
        exitButton.OnClick -= Exit;
        yesButton.OnClick -= Confirm;
        noButton.OnClick -= Decline;
    }

    public void Update()
    {
        // The activeSelf checks make each SetActive call happen only on the frame the state
        // changes.
        switch (confirmState)
        {
            case ConfirmState.Selection:
                if (yesButton.gameObject.activeSelf)
                {
                    yesButton.gameObject.SetActive(false);
                }
                if (noButton.gameObject.activeSelf)
                {
                    noButton.gameObject.SetActive(false);
                }

                if (!resumeButton.gameObject.activeSelf)
                {
                    resumeButton.gameObject.SetActive(true);
                }
                if (!restartButton.gameObject.activeSelf)
                {
                    restartButton.gameObject.SetActive(true);
                }
                if (!exitButton.gameObject.activeSelf)
                {
                    exitButton.gameObject.SetActive(true);
                }
                break;
            case ConfirmState.Confirm:
                if (!yesButton.gameObject.activeSelf)
                {
                    yesButton.gameObject.SetActive(true);
                }

                if (!noButton.gameObject.activeSelf)
                {
                    noButton.gameObject.SetActive(true);
                }

                if (resumeButton.gameObject.activeSelf)
                {
                    resumeButton.gameObject.SetActive(false);
                }
                if (restartButton.gameObject.activeSelf)
                {
                    restartButton.gameObject.SetActive(false);
                }
                if (exitButton.gameObject.activeSelf)
                {
                    exitButton.gameObject.SetActive(false);
                }
                break;
        }
    }

    public void Resume()
    {
        Pause.Instance.PauseTheGame();
    }

    public void Restart()
    {
        // This one handler serves both steps. A click in Selection arms the confirmation, and
        // because Update hides this button during Confirm, the Confirm branch is reached through
        // Confirm().
        switch (confirmState)
        {
            case ConfirmState.Selection:
                confirmState = ConfirmState.Confirm;
                selectionState = SelectionState.Restart;
                break;
            case ConfirmState.Confirm:
                // Same sequence as GameCompleteController.PlayAgain, with NewLevel(false) for a
                // replay of the current scene.
                ScoreController.Instance.SaveHighScore();
                ScoreController.Instance.LevelComplete();
                GameAudio.Instance.NewLevel(false);
                LoadManager.Instance.PlayAgain(Application.loadedLevelName);
                break;
        }
    }

    public void Exit()
    {
        switch (confirmState)
        {
            case ConfirmState.Selection:
                confirmState = ConfirmState.Confirm;
                selectionState = SelectionState.Exit;
                break;
            case ConfirmState.Confirm:
                ScoreController.Instance.SaveHighScore();
                ScoreController.Instance.LevelComplete();
                // Passes NewLevel(true), where a restart passes false, matching the main-menu
                // handler in GameCompleteController.
                GameAudio.Instance.NewLevel(true);
                LoadManager.Instance.LoadLevel("Menu");
                break;
        }
    }

    public void Confirm()
    {
        // Example: Exit in Selection sets Confirm and Exit. Yes then calls Exit again, which now
        // takes the Confirm branch and loads the menu.
        switch (selectionState)
        {
            case SelectionState.Restart:
                Restart();
                break;
            case SelectionState.Exit:
                Exit();
                break;
            case SelectionState.None:
                Decline();
                break;
        }
    }

    public void Decline()
    {
        confirmState = ConfirmState.Selection;
        // Clearing selectionState makes a later Confirm with nothing chosen fall into the None
        // branch.
        selectionState = SelectionState.None;
    }
}
