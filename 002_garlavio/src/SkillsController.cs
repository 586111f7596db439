/*
 * A singleton that shows the three stored skill counts and spends them. Each _Use method runs the
 * given action only when a charge is left, and otherwise opens the Shop screen. Return and Clean
 * take their charge before running the action, while Magic leaves that to the action. The labels
 * are redrawn from GamePlayerPref whenever any of the three counts changes.
 */
using UnityEngine;
using UnityEngine.UI;
using garlavio.ui;

public class SkillsController : MonoBehaviour
{
    private static SkillsController _instance;

    public Text ReturnText;
    public Text CleanText;
    public Text MagicText;

    public static SkillsController Instance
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
            // DestroyImmediate(this) removes only this component; its GameObject stays in the
            // scene.
            DestroyImmediate(this);
        }
    }

    void Start()
    {
        GamePlayerPref.OnReturnChanged += (newValue, oldValue) => _UpdateTextAll();
        GamePlayerPref.OnCleanChanged += (newValue, oldValue) => _UpdateTextAll();
        GamePlayerPref.OnMagicChanged += (newValue, oldValue) => _UpdateTextAll();
        _UpdateTextAll();
    }

    public void _UpdateTextAll()
    {
        ReturnText.text = GamePlayerPref.Return.ToString();
        CleanText.text = GamePlayerPref.Clean.ToString();
        MagicText.text = GamePlayerPref.Magic.ToString();
    }

    public void _UseReturn(System.Action action)
    {
        if (GamePlayerPref.Return > 0)
        {
            // Taking the charge first means the action already sees the lowered count; with 1
            // charge, this call leaves 0 and the next call opens the shop.
            GamePlayerPref.Return--;
            action();
        }
        else
        {
            _OpenShop();
        }
    }

    public void _UseClean(System.Action action)
    {
        if (GamePlayerPref.Clean > 0)
        {
            GamePlayerPref.Clean--;
            action();
        }
        else
        {
            _OpenShop();
        }
    }

    public void _UseMagic(System.Action action)
    {
        // The charge is taken when the chosen block is tapped (Block.OnMouseDown).
        if (GamePlayerPref.Magic > 0)
        {
            action();
        }
        else
        {
            _OpenShop();
        }
    }

    public void _OpenShop()
    {
        UIMaster.Instance.StartScreen(SampleR.Screen.Shop);
    }
}
