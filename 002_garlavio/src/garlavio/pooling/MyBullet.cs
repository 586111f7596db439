/*
 * Sample pooled bullet that moves forward and shrinks every frame, and restores its scale on spawn
 * so a reused instance starts at full size.
 */
using UnityEngine;
using garlavio;

namespace garlavio.pooling
{
    public class MyBullet : MonoBehaviour, ISpawnHandler, IDespawnHandler
    {
        float Speed = 70;

        void Update()
        {
            transform.Translate(Vector3.forward * Time.deltaTime * Speed);
            // Lerp by Time.deltaTime moves the scale a fraction toward zero each frame; at 60 fps
            // that is about one sixtieth of the current scale per frame.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime);
        }

        /// <summary>
        /// 實作ISpawnHandler的Fuction,當物件被Spawn時可在此加上延伸的功能
        /// </summary>
        public void OnSpawn()
        {
            this.transform.localScale = new Vector3(5, 5, 5);
        }

        /// <summary>
        /// 實作IDespawnHandler的Fuction,當物件被Despawn時可在此加上延伸的功能
        /// </summary>
        public void OnDespawn()
        {

        }

    }
}
