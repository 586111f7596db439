/*
 * One board cell, which holds a reference to at most one Block; Table attaches, detaches and
 * despawns blocks through it.
 */
using UnityEngine;

public class Tile : MonoBehaviour
{

    [HideInInspector]
    public Vector3 tilePos;
    public Block block;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Attach(Block _block)
    {
        block = _block;
    }

    public void Detach()
    {
        Detached();
        block = null;
    }

    private Block Detached()
    {
        return block;
    }

    /// <summary>
    /// Returns the block's GameObject to the pool. It needs an attached block, so call it before
    /// Detach.
    /// </summary>
    public void DestroyBlock()
    {
        garlavio.PoolingMaster.Instance.Despawn(this.block.gameObject);
    }
}
