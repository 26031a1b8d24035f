/*
 * Ends the level once every one of the three tagged buildings has health at or below zero, and
 * switches the scene to its game-complete state. Start caches the BuildingHealth components and
 * hides the complete screen. Update polls them each frame. On the first frame all are down, it
 * shows the screen, hides the score displays, ends pause and spawning, and saves the high score.
 * The button handlers save the score again and then reload the level or load the menu.
 */
using UnityEngine;

public class GameCompleteController : MonoBehaviour
{
    private static GameCompleteController instance;
    /// <summary>
    /// Other components read this flag. Once it is true, Update stops checking the buildings, and
    /// in this class only PlayAgain sets it back to false.
    /// </summary>
    internal bool gameComplete = false;
    public GameObject gameCompleteObject;

    public tk2dUIItem playAgain;
    public tk2dUIItem mainMenu;

    public GameObject specialEffectManager;

    public tk2dTextMesh scoreText;
    public tk2dTextMesh highScoreText;

    /// <summary>
    /// Start fills the three slots in the order MainHall, Pagoda, TrainingHall. Update reads every
    /// slot, so each tag must be present in the scene.
    /// </summary>
    private BuildingHealth[] buildings = new BuildingHealth[3];


    public static GameCompleteController Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        // Each new instance replaces the static reference.
        instance = this;
    }

    public void Start()
    {
        buildings[0] = GameObject.FindGameObjectWithTag("MainHall").GetComponentInChildren<BuildingHealth>();
        buildings[1] = GameObject.FindGameObjectWithTag("Pagoda").GetComponentInChildren<BuildingHealth>();
        buildings[2] = GameObject.FindGameObjectWithTag("TrainingHall").GetComponentInChildren<BuildingHealth>();
        gameCompleteObject.SetActive(false);
    }

    private void OnEnable()
    {
        playAgain.OnClick += PlayAgain;
        mainMenu.OnClick += MainMenu;
    }
    private void OnDisable()
    {
        playAgain.OnClick -= PlayAgain;
        mainMenu.OnClick -= MainMenu;
    }

    private void Update()
    {
        if (!gameComplete)
        {
            // Example: healths {0, -5, 10} set the flag true twice, then false with a break at
            // index 2. The flag ends true only when every building is at or below zero.
            for (int i = 0; i < buildings.Length; i++)
            {
                if (buildings[i].health <= 0)
                {
                    gameComplete = true;
                }
                else
                {
                    gameComplete = false;
                    break;
                }
            }
        }

        if (gameComplete)
        {
            // The activeSelf check makes this block run once, because on later frames the object
            // is already active.
            if (!gameCompleteObject.activeSelf)
            {
                gameCompleteObject.SetActive(true);
                scoreText.gameObject.SetActive(false);
                highScoreText.gameObject.SetActive(false);
                specialEffectManager.SetActive(false);

                Pause pause = (Pause)FindObjectOfType(typeof(Pause));
                pause.GameComplete();
                pause.gameObject.SetActive(false);

                SpawnManager manage = (SpawnManager)FindObjectOfType(typeof(SpawnManager));
                manage.enabled = false;

                ScoreController.Instance.SaveHighScore();
            }
        }
    }

    private void PlayAgain()
    {
        ScoreController.Instance.SaveHighScore();
        ScoreController.Instance.LevelComplete();
        gameComplete = false;
        GameAudio.Instance.NewLevel(false);
        LoadManager.Instance.PlayAgain(Application.loadedLevelName);
    }

    private void MainMenu()
    {
        ScoreController.Instance.SaveHighScore();
        ScoreController.Instance.LevelComplete();
        GameAudio.Instance.NewLevel(true);
        LoadManager.Instance.LoadLevel("Menu");
    }
}
