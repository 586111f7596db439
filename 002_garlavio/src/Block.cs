/*
 * Pooled board piece that moves and merges by tweening to tile positions. When a tween finishes,
 * it sets the shared Table flags moved and spawnWaiting. A combine raises the level, sends a score
 * message, takes over the target tile and swaps the sprite. A click while the magic skill is armed
 * upgrades the block by one level.
 */
using UnityEngine;

using DG.Tweening;
using garlavio;

public class Block : MonoBehaviour, ISpawnHandler, IDespawnHandler
{
    public int level;
    public bool combined;
    public bool checkMagicSkill = false;

    public void OnSpawn()
    {
        // Pooled objects come back with whatever scale and tint they had, so both are reset to
        // full size and opaque white.
        transform.localScale = new Vector3(1, 1, 1);
        GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
    }

    public void OnDespawn()
    {
        // Kills this transform's tweens without completing them, so a pending OnComplete never
        // runs on a block that is back in the pool.
        DOTween.Kill(transform, false);
    }

    public void UpgradeBlock(int newLevel)
    {
        // The sprite is looked up by current age, then level. Reaching the last index stops spawn
        // waiting; with 10 sprites that is level 9.
        GetComponent<SpriteRenderer>().sprite = AgesSetting.Instance.Ages[GamePlayerPref.Age].Level[newLevel];
        if (newLevel == AgesSetting.Instance.Ages[GamePlayerPref.Age].Level.Length - 1)
        {
            Table.spawnWaiting = false;
        }
    }

    public void Moving(int x, int y)
    {
		if (gameObject.activeSelf)
		{
			transform.DOMove(new Vector2(Table.tiles[x, y].transform.position.x,
					Table.tiles[x, y].transform.position.y + Table.yBlock), 0.15f).SetEase(Ease.OutQuart).OnComplete(() =>
			{
				// The offset of 20 keeps the block drawn above the tile it lands on.
				GetComponent<SpriteRenderer>().sortingOrder =
						Table.tiles[x, y].GetComponent<SpriteRenderer>().sortingOrder + 20;
				Table.moved = true;
				Table.spawnWaiting = true;
			});
		}
    }

    public void Combine(int x, int y)
    {
        if (gameObject.activeSelf)
        {
            SoundController.Instance.Combine();
            transform.DOMove(new Vector2(Table.tiles[x, y].transform.position.x,
                    Table.tiles[x, y].transform.position.y + Table.yBlock), 0.15f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                GetComponent<SpriteRenderer>().sortingOrder =
                        Table.tiles[x, y].GetComponent<SpriteRenderer>().sortingOrder + 20;
                // Level is raised before the message is sent, so the score sees the merged level;
                // for example, two level 3 blocks report 4.
                level++;
				this.SendMessage(new AddScoreMessage(level));
				
				Table.moved = true;
                Table.spawnWaiting = true;
                transform.DOScale(new Vector2(1.2f, 1.2f), 0.1f)
                  .SetLoops(2, LoopType.Yoyo);
                // The tile's existing block is removed before this one is attached, so the tile
                // ends up holding only the merged block.
                Table.tiles[x, y].DestroyBlock();
                Table.tiles[x, y].Attach(this);
                UpgradeBlock(level);
            });
        }
    }

    void OnMouseDown()
    {

        // This only acts while magic is armed; the flag is cleared afterwards, so one charge
        // upgrades one block.
        if (checkMagicSkill)
        {
            GamePlayerPref.Magic--;
            level++;
			UpgradeBlock(level);
            checkMagicSkill = false;
			MyGA.ReportUsedMagic();
			this.SendMessage(new BackToGameMessage());
        }
    }
}
