/*
 * Keeps the first instance as a static singleton, and any later copy destroys only its own
 * component. GiveBlock spawns one block on the assigned table and then saves the table state.
 */
using UnityEngine;

public class RewardBlockOnstart : MonoBehaviour
{
    private static RewardBlockOnstart _instance;

    public Table table;

    public static RewardBlockOnstart Instance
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
            DestroyImmediate(this);
        }
    }

    public void GiveBlock()
    {
        table.SpawnBlock(1);
        table.SaveState();
    }
}
