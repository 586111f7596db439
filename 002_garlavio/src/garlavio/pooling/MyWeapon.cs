/*
 * Sample weapon that spawns bullets from the pool on key presses, using three call forms, and
 * schedules each bullet's return after one second.
 */
using UnityEngine;
using garlavio;

namespace garlavio.pooling
{
    /// <summary>
    /// 範例用的武器類別,利用此功能取代Instantiate方法
    /// </summary>
    public class MyWeapon : MonoBehaviour
    {
        public GameObject BulletPrefab1;
        public GameObject BulletPrefab2;

        private void Awake()
        {
            // Registered in Awake, so PoolingMaster must already have run Awake or Instance is
            // null; SetPoolSize(1) also disables growth for this prefab.
            this.AddProfile(BulletPrefab2, PrefabProfile.Build(BulletPrefab2).SetPoolSize(1));
        }

        void Update()
        {
            // BulletPrefab1 has no profile, so the first Space press makes a default session for
            // it inside PoolingMaster.Spawn.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                //透過PoolingMaster.Instance.Spawn來取代原生的Instantiate,減低Garbage的來源
                GameObject bullet1 = PoolingMaster.Instance.Spawn(this.BulletPrefab1, this.transform);
                // The bullet is parented to the weapon, then placed at the weapon's world
                // position.
                bullet1.transform.position = this.transform.position;
                //回收bullet,透過PoolingMaster.Instance.Despawn來取代原生的Distroy,減低Garbage的來源
                bullet1.Despawn(1f);
            }
            else if (Input.GetKeyDown(KeyCode.F))
            {
                //透過this.Spawn來直接呼叫,不用指定要管理的實體,減低Garbage的來源並且也減低耦合性
                GameObject bullet2 = this.Spawn(this.BulletPrefab2, this.transform);
                // BulletPrefab2 uses the size-one, no-growth profile added in Awake.
                bullet2.transform.position = this.transform.position;
                //回收bullet,透過this.Despawn來替換原生的Destroy,減低Garbage的來源
                this.Despawn(bullet2, 1f);
            }
            else if (Input.GetKeyDown(KeyCode.H))
            {
                //透過GameObject.Spawn來直接呼叫該物件上的Spawn功能,不用指定要管理的實體,減低Garbage的來源・並且也減低耦合性
                GameObject bullet2 = this.BulletPrefab2.Spawn(this.transform, false);
                // The H branch reaches the same BulletPrefab2 session as F, through the GameObject
                // extension instead of the MonoBehaviour one; both delayed despawns need a
                // PrefabHandler on the bullet.
                bullet2.transform.position = this.transform.position;
                //回收bullet・透過GameObject.Despawn來直接呼叫該物件上的Despawn功能,替換原生的Destroy,減低Garbage的來源
                bullet2.Despawn(1f);
            }
        }
    }
}
