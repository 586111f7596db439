/*
 * Pooled component that, each time OnSpawn runs, schedules its own GameObject's despawn after
 * delayForDespawn seconds through the PrefabHandler on that object.
 */
using UnityEngine;

namespace garlavio
{
    /// <summary>
    /// 用來偵測Pooling中的特效是否結束,以便自動回收Spawn的特效
    /// </summary>
    public class DespawnTimer : MonoBehaviour, ISpawnHandler
    {
        [Range(0, 10000)]
        public float delayForDespawn = 1;

        /// <summary>
        /// 實作ISpawnHandler的功能
        /// </summary>
        public void OnSpawn()
        {
            this.Despawn(gameObject, delayForDespawn);
        }

    }
}
