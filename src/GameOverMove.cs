/*
 * Animates the game-over screen once the GameCompleteController on the same object reports
 * completion. On the first such frame, StartMove enables the text, buttons and score and fixes
 * their target positions. It then flies the complete text in from a random off-centre point to the
 * middle at 1.5 scale. On each later frame a black overlay fades in, and once it is opaque the
 * ninja and building layers are hidden. When MethodLibrary reports its tween finished, everything
 * is tweened to its final place and the component disables itself.
 */
using UnityEngine;

public class GameOverMove : MonoBehaviour {

    public GameObject gameCompleteText;
    public GameObject playAgain;
    public GameObject mainMenu;
    public GameObject score;

    public GameObject facebookShare;
    public GameObject facebookInvite;

    private Vector3 firstPos;
    private Vector3 secondPos;

    private Vector3 playAgainPos;
    private Vector3 mainMenuPos;

    private Vector3 scorePos;

    private Vector3 sharePos;
    private Vector3 invitePos;

    /// <summary>
    /// Every target position uses this as its z, so the moved objects sit at z -1.
    /// </summary>
    private int depth = -1;

    private GameCompleteController completeController;

    //Depth
    public GameObject ninjaLayer;
    public GameObject buildingLayer;

    /// <summary>
    /// Makes StartMove run only on the first complete frame.
    /// </summary>
    private bool started;

    //alpha
    public tk2dSprite black;
    /// <summary>
    /// Starts at 0, so Start makes the overlay fully transparent, and Update raises it toward 1.
    /// </summary>
    private float alpha;

    //time
    private float time = 1;

    private void Start()
    {
        // GameCompleteController must be on this same GameObject, because Update reads it every
        // frame.
        completeController = GetComponent<GameCompleteController>();
        black.color = Color.black * alpha;
        black.transform.localPosition = Vector3.zero;
    }

    private void StartMove()
    {
        //Create Points

        gameCompleteText.SetActive(true);
        playAgain.SetActive(true);
        mainMenu.SetActive(true);
        score.SetActive(true);

        firstPos = new Vector3(0, 0, depth);
        secondPos = new Vector3(-125, 330, depth);

        playAgainPos = new Vector3(0, -215, depth);
        mainMenuPos = new Vector3(0, -335, depth);
        scorePos = new Vector3(0, 15, depth);

        sharePos = new Vector3(-155, -455, depth);
        invitePos = new Vector3(155, -455, depth);


        // Rejection sampling: spawnX is redrawn while it lies in [-270, 270], so 150 is rejected
        // and -620 accepted. The text therefore always starts left or right of that band.
        bool choose = false;
        int spawnX = 0;
        int spawnY = 0;
        while (!choose)
        {
            spawnX = Random.Range(-1000, 1000);
            choose = true;
            if (spawnX <= 270 && spawnX >= -270)
            {
                choose = false;
            }
        }

        choose = false;
        // Same rejection for Y, using the band [-480, 480] inside the range Random.Range(-1500,
        // 1500) draws from, which excludes 1500.
        while (!choose)
        {
            spawnY = Random.Range(-1500, 1500);
            choose = true;
            if (spawnY <= 480 && spawnY >= -480)
            {
                choose = false;
            }
        }
        gameCompleteText.transform.localPosition = new Vector3(spawnX, spawnY, -1);

        StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(gameCompleteText.transform, 1, firstPos, new Vector3(1.5f, 1.5f, 1)));

        started = true;
    }

    private void Update()
    {
        if (completeController.gameComplete)
        {
            if (!started)
            {
                StartMove();
            }

            if (alpha < 1f)
            {
                // Grows by frame time, so alpha reaches 1 after about one second. From then on the
                // else branch hides the layers.
                alpha += Time.deltaTime;
                black.color = Color.black * alpha;
            }
            else
            {
                if (ninjaLayer.activeSelf)
                {
                    ninjaLayer.SetActive(false);
                }
                if (buildingLayer.activeSelf)
                {
                    buildingLayer.SetActive(false);
                }
            }

            // The tweens below start on the first frame this reads true. Disabling the component
            // afterwards stops Update, so they are started only once.
            if (MethodLibrary.Instance.tweenFinished)
            {
                StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(gameCompleteText.transform, time, secondPos, Vector3.one));
                StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(playAgain.transform, time, playAgainPos, Vector3.one));
                StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(mainMenu.transform, time, mainMenuPos, Vector3.one));
                StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(score.transform, time, scorePos, Vector3.one));

                // The share and invite buttons move only if something else has activated them,
                // because StartMove does not.
                if (facebookShare.activeSelf)
                {
                    StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(facebookShare.transform, time, sharePos, Vector3.one));
                }
                if(facebookInvite.activeSelf)
                {
                    StartCoroutine(MethodLibrary.Instance.coTweenTransformTo(facebookInvite.transform, time, invitePos, Vector3.one));
                }
                
                enabled = false;
            }
        }
    }

}
