/*
 * Component on a pooled instance that remembers its source prefab for PoolingMaster.Despawn and
 * runs delayed despawns as coroutines, which OnDespawn cancels.
 */
using System.Collections;
using UnityEngine;

namespace garlavio
{
    /// <summary>
    /// 用來儲存必要物件和物件行為的一個component物件,不再依靠import的方式取得物件Prefab,減少麻煩以及提高效能(鬆耦合).
    /// </summary>
    public class PrefabHandler : MonoBehaviour, IDespawnHandler
    {

        /// <summary>
        /// 這容器用來儲存一個物件從屬於哪一個Prefab,以便沒有被PoolingMaster管理到的物件
        /// 仍然可以正確的被生產和丟棄.
        /// </summary>
        public GameObject Prefab;

        /// <summary>
        /// 呼叫PoolingMaster的Despawn方法
        /// </summary>
        /// <param name="delaySeconds">Despawn時的延遲</param>
        public void DespawnSelf(float delaySeconds)
        {
            // The delay runs as a coroutine on this component, so the object must be active when
            // this is called.
            StartCoroutine(DelayDespawn(delaySeconds));
        }

        private IEnumerator DelayDespawn(float delaySeconds)
        {
            yield return new WaitForSeconds(delaySeconds);
            PoolingMaster.Instance.Despawn(gameObject);
        }

        /// <summary>
        /// 實作 IDespawnHandler的必備方法
        /// </summary>
        public void OnDespawn()
        {
            // PoolingMaster.Despawn calls this first, so a delayed despawn still waiting cannot
            // despawn the object again after it has been reused.
            StopAllCoroutines();
        }

        /// <summary>
        /// 透過PoolingMaster的Despawn方法真正的銷毀物件
        /// </summary>
        public void DestroyByPoolingMaster()
        {
            Destroy(gameObject);
        }

    }
}
