/*
 * Lazily created singleton holding one flag, isGo, which starts true; swipe handling checks it
 * before moving any blocks.
 */
using UnityEngine;

public class DataManager
{
    private static DataManager _Instance = null;

    private bool _isGo = true;

    private DataManager()
    {
    }

    public static DataManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new DataManager();
            }
            return _Instance;
        }
    }

    public bool isGo
    {
        get { return _isGo; }
        set { _isGo = value; }
    }
}
