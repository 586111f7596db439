/*
 * When any DeleteBlockInList message arrives, swaps its image back to the lock sprite and returns
 * itself to the pool.
 */
using garlavio;
using UnityEngine;
using UnityEngine.UI;

public class LockBlock : MonoBehaviour {
    public Text numberLevel;
    public Sprite lockBlockImg;
    void Start() {
		this.AddListener<DeleteBlockInList>(DeleteBlock, -1);
	}

	void DeleteBlock(DeleteBlockInList message, object sender) {
		GetComponent<Image>().sprite = lockBlockImg;
		PoolingMaster.Instance.Despawn(gameObject);
	}
    void Update() {

    }
}
