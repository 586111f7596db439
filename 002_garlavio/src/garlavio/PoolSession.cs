using System;
using System.Collections.Generic;
using UnityEngine;

namespace garlavio
{
    /// <summary>
    /// Pool for one prefab profile; idle instances sit inactive under the PoolingMaster.
    /// </summary>
    public class PoolSession
    {
         public readonly PrefabProfile Profile;
         public List<GameObject> PooledObjects;

        public PoolSession(PrefabProfile profile)
        {
            Profile = profile;
            PooledObjects = new List<GameObject>();
        }
        public void Preload()
        {
            // Tops up the idle list to PreloadQty; a second call adds only the shortfall, and
            // spawned objects do not count.
            while (this.PooledObjects.Count < this.Profile.PreloadQty)
            {
                var gameObject = this.Instantiate(Profile.Prefab);
                gameObject.SetActive(false);
                this.PooledObjects.Add(gameObject);
            }
        }

        /// <summary>
        /// Instantiate game object
        /// </summary>
        /// <param name="prefab"></param>
        /// <returns></returns>
        GameObject Instantiate(GameObject prefab)
        {
            // Every caller passes Profile.Prefab, so the handler records the prefab this object
            // was cloned from.
            var go = GameObject.Instantiate(this.Profile.Prefab);
            go.transform.SetParent(PoolingMaster.Instance.transform, false);
            if (PoolingMaster.Instance.settings.hideInHierarchy)
                go.hideFlags = HideFlags.HideInHierarchy;

            //Attach a handler which keeps a reference to the prefab
            PrefabHandler handler = go.AddComponent<PrefabHandler>();
            handler.Prefab = prefab;

            return go;
        }

        public GameObject Spawn(Transform parent, bool worldPositionStays)
        {
            GameObject spawnedGameObject = null;
            if (this.PooledObjects.Count > 0)
            {
                //If pool is available - Get the first available GameObject from the list
                spawnedGameObject = this.PooledObjects.Pop();
                spawnedGameObject.SetActive(true);
            }
            else
            {
                //If pool is not available - instantiate a new GameObject
                spawnedGameObject = this.Instantiate(Profile.Prefab);
            }

            // Pooled objects are hidden only when the setting is on, so visibility is restored
            // under the same setting.
            if (PoolingMaster.Instance.settings.hideInHierarchy)
                spawnedGameObject.hideFlags = HideFlags.None;

            // Runs after activation, so OnEnable still sees the pooling root as parent.
            spawnedGameObject.transform.SetParent(parent, worldPositionStays);

            //Call OnSpawn Handler
            foreach (var handler in spawnedGameObject.GetComponents<ISpawnHandler>())
                handler.OnSpawn();

            return spawnedGameObject;
        }

        /// <summary>
        /// Returns a spawned GameObject to the pool.
        /// </summary>
        /// <param name="gameObject">Game Object.</param>
        public void Despawn(GameObject gameObject)
        {
            // Despawn each object once; a second call adds it to the idle list again.
            if (PoolingMaster.Instance.settings.hideInHierarchy)
            {
                gameObject.hideFlags = HideFlags.HideInHierarchy;
            }

            //Set parent of the GameObject to the pooling object
            gameObject.transform.SetParent(PoolingMaster.Instance.transform, false);

            //Disable the GameObject
            gameObject.SetActive(false);

            //Add the GameObject into pool list
            this.PooledObjects.Add(gameObject);
        }

        /// <summary>
        /// Check if Pooled Object is still available
        /// </summary>
        /// <returns><c>true</c>, if available was ised, <c>false</c> otherwise.</returns>
        public bool IsAvailable()
        {
            // True whenever growth is allowed; otherwise the idle count, not the spawned count, is
            // compared with PoolSize.
            return this.Profile.AllowGrow || this.PooledObjects.Count < this.Profile.PoolSize;
        }
    }

}
