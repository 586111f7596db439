/*
 * Runs the end-of-game congratulation screen. On enable it plays sounds, chains four pooled
 * fireworks, counts the showing, shows the score, stores a new high score and starts a slow
 * downward camera drift. On disable it stops and despawns the fireworks spawned so far, tweens the
 * camera back to its saved y and hides the best-score text. Going back to Home first shows an
 * interstitial unless ads are removed, then starts Home and restarts the game.
 */
using UnityEngine;
using garlavio;
using garlavio.ad;
using garlavio.ui;
using UnityEngine.UI;
using I2.Loc;
using DG.Tweening;

public class CongratulationPopup : UScreenAnimationBase
{
    public GameManager Manager;

    [Header("Text")]
    public Text Text;
    public GameObject BestScoreText;
    public GameObject fireworkEffect1;
    public GameObject fireworkEffect2;
    private GameObject _fireworkEffect1;
    private GameObject _fireworkEffect2;
    private GameObject _fireworkEffect3;
    private GameObject _fireworkEffectGreen;

    private static CongratulationPopup _instance = null;

    private bool NeedChangeBackgroundBack;
    /// <summary>
    /// Seconds for the downward camera tween; the return tween uses a quarter of this time.
    /// </summary>
    public float MoveUpAnimationTime = 5.0f;

    /// <summary>
    /// The camera y restored on close; SetupForGameOver replaces this default with the camera's y
    /// at show time.
    /// </summary>
    private float OldPosition = 4.6F;
    
    public static CongratulationPopup Instance
    {
        get
        {
            return _instance;
        }

    }

    /// <summary>
    /// A second instance destroys its whole game object and returns, so only the first one
    /// registers as Instance.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            _instance = this;
        }
    }

    void Start()
    {
    }

    public override void OnEnabledScreen()
    {
        base.OnEnabledScreen();
        SoundController.Instance.Congratulation();

        _fireworkEffect1 = PoolingMaster.Instance.Spawn(fireworkEffect1);
        SoundController.Instance.Firework();
        _fireworkEffect1.transform.position = new Vector2(2.24F, 4.6F);

        // Each tween moves a firework to the spot it was just placed at, so it only works as a
        // delay: 0.4 s, 0.3 s and 0.2 s pass before each next spawn, 0.9 s in all before the green
        // one appears.
        _fireworkEffect1.transform.DOMove(new Vector2(2.24F, 4.6F), 0.4F).OnComplete(() =>
        {
            _fireworkEffect2 = PoolingMaster.Instance.Spawn(fireworkEffect1);
            SoundController.Instance.Firework();
            _fireworkEffect2.transform.position = new Vector2(-2.4F, 6.17F);

            _fireworkEffect2.transform.DOMove(new Vector2(-2.4F, 6.17F), 0.3F).OnComplete(() =>
            {
                _fireworkEffect3 = PoolingMaster.Instance.Spawn(fireworkEffect1);
                SoundController.Instance.Firework();
                _fireworkEffect3.transform.position = new Vector2(1.75F, 7.5F);

                _fireworkEffect3.transform.DOMove(new Vector2(1.75F, 7.5F), 0.2F).OnComplete(() =>
                {
                    // The last burst uses the second prefab and ends the chain.
                    _fireworkEffectGreen = PoolingMaster.Instance.Spawn(fireworkEffect2);
                    SoundController.Instance.Firework();
                    _fireworkEffectGreen.transform.position = new Vector2(-1, 8);
                });
            });
        });

        GamePlayerPref.CongratulationTimes++;

        ShowScore();
        CheckIfGetNewHighScore();
        SetupForGameOver();
        SliderBarProgress.Instance.ChangeLevel(0);
    }

    void ShowScore()
    {
        int Score = GamePlayerPref.Score;

        // The N0 format adds group separators and no decimals: 12345 shows as 12,345 in a culture
        // that groups with commas.
        Text.text = string.Format("{0:N0}", Score);
    }

    void CheckIfGetNewHighScore()
    {
        int HighScore = GamePlayerPref.HighScore;
        int Score = GamePlayerPref.Score;

        // Only a strictly higher score counts; a tie hides the best-score text and leaves
        // HighScore unchanged.
        if (Score > HighScore)
        {
            BestScoreAnimation();
            GamePlayerPref.HighScore = Score;
        }
        else
        {
            BestScoreText.SetActive(false);
        }
    }

    void BestScoreAnimation()
    {
        BestScoreText.SetActive(true);
    }

    public override void OnDisabledScreen()
    {
        base.OnDisabledScreen();

        // If the screen closes before the chain finishes, the later fireworks are not spawned yet,
        // and killing the spawned ones' tweens stops the chain from spawning them.
        foreach (GameObject firework in new[] { _fireworkEffect1, _fireworkEffect2, _fireworkEffect3, _fireworkEffectGreen })
        {
            if (firework != null)
            {
                firework.transform.DOKill();
                PoolingMaster.Instance.Despawn(firework);
            }
        }
        // The fields are cleared so a later close does not despawn objects that the pool may have
        // handed out again.
        _fireworkEffect1 = _fireworkEffect2 = _fireworkEffect3 = _fireworkEffectGreen = null;

        if (NeedChangeBackgroundBack)
        {
            RevertActionDuringGameOver();
        }

        BestScoreText.SetActive(false);
    }

    void RevertActionDuringGameOver()
    {
        // Killing the camera's tweens first stops an unfinished downward drift from running
        // against the return tween.
        Camera.main.transform.DOKill();

        // With the default 5 s, the camera returns in 1.25 s.
        Camera.main.transform.DOLocalMoveY(OldPosition, MoveUpAnimationTime / 4);
    }

    public void _ReturnToMainScene()
    {
        // Both branches go Home and restart; with ads these steps wait for the interstitial
        // callback, whatever result it reports.
        if (!GamePlayerPref.RemoveAds)
        {
            AdsMaster.ShowInterstitial((ShowAdResult result) =>
            {
                UIMaster.Instance.StartScreen(SampleR.Screen.Home);
                Manager.RestartWithoutAge();
            });
        }
        else
        {
            UIMaster.Instance.StartScreen(SampleR.Screen.Home);
            Manager.RestartWithoutAge();
        }
    }

    public void SetupForGameOver()
    {
        // Saves the camera's y before drifting it 0.6 units down over MoveUpAnimationTime, and
        // sets the flag that makes OnDisabledScreen restore this y.
        OldPosition = Camera.main.transform.position.y;

        Camera.main.transform.DOKill();

        Camera.main.transform.DOLocalMoveY(OldPosition-0.6F, MoveUpAnimationTime);

        NeedChangeBackgroundBack = true;
    }


}
