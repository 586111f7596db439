/*
 * Keeps a single BackgroundController that shows the background texture and effects prefab for the
 * current age, GamePlayerPref.Age. It applies them on Awake and again on every age change. An age
 * above 4 is set back to the old value, and achievement progress of 100 is reported.
 */
using static garlavio.ui.SampleR;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundController : MonoBehaviour
{
    public RawImage MyBackground;
    public GameObject FX;

    /// <summary>
    /// Indexed by age, so it needs an entry for every age value the game can store.
    /// </summary>
    public BackgroundFX[] BG;

    private static BackgroundController _instance = null;
    public static BackgroundController Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;

        }
        else
        {
            // A duplicate removes its whole GameObject and returns before it can switch the
            // background.
            DestroyImmediate(this.gameObject);
            return;
        }
        StartChangeBackground();
    }

    // Use this for initialization
    void Start()
    {
        GamePlayerPref.OnAgeChanged += GamePlayerPref_OnAgeChanged;
    }

    private void GamePlayerPref_OnAgeChanged(int newValue, int oldValue)
    {
        if(newValue > 4)
        {
            GamePlayerPref.Age = oldValue;
            UnityEngine.Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (result) =>
            {
            });
        }
        // Runs after the possible rollback, so the background always follows the age that is
        // stored.
        StartChangeBackground();
    }

    private void StartChangeBackground()
    {
        SwitchBackground(GamePlayerPref.Age);
    }


    public void SwitchBackground(int index)
    {
        MyBackground.texture = BG[index].Image;
        if (FX.transform.childCount > 0)
        {
            // Children are removed from last to first so the indices stay valid. DestroyImmediate
            // leaves the new prefab as the only effects child.
            for (int i = FX.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(FX.transform.GetChild(i).gameObject);
            }
        }
        Instantiate(BG[index].Prefab, FX.transform);
    }
}


[System.Serializable]
public class BackgroundFX
{
    public Texture2D Image;
    public GameObject Prefab;
}
