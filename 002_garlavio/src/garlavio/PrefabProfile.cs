using UnityEngine;

namespace garlavio
{
    /// <summary>
    /// 設定Prefab的屬性:
    /// 
    /// name:用來加強自己的挑辨性,顯示要Spwan的名稱
    /// 
    /// Prefab:The Prefab declared which you want to pool with PoolingMaster.
    /// 
    /// PreloadQty:Default preload quantity for prefabs when instantiated.
    /// 
    /// PoolSize:Max objects count in this pool.
    /// 
    /// AllowGrow:Optional indicates if pool should allow objects to be 
    /// dynamically added.
    /// </summary>
    [System.Serializable]
    public class PrefabProfile
    {
        /// <summary>
        /// 設Prefab名稱,此成員會結合IDE中的鍵表來使用,所以建議一致.
        /// </summary>
        public string name;

        /// <summary>
        /// 在管理器中放置的物件
        /// </summary>
        public GameObject Prefab;

        /// <summary>
        /// 預設的初始化數量
        /// </summary>
        public int PreloadQty;

        /// <summary>
        /// 要管理的物件的數量
        /// </summary>
        public int PoolSize;

        /// <summary>
        /// 布林值,是否運行物件的容量增長
        /// </summary>
        public bool AllowGrow = true;

        /// <summary>
        /// 產生一個PrefabProfile實例
        /// </summary>
        /// <param name="prefab">要被PoolingMaster管理的實體</param>
        public static PrefabProfile Build(GameObject prefab)
        {
            // PoolSize and PreloadQty stay 0 and AllowGrow stays true, so only the growth setting
            // limits this pool.
            return new PrefabProfile
            {
                Prefab = prefab
            };
        }

        /// <summary>
        /// 設定此物件池預先產生物件出來的數量
        /// </summary>
        /// <param name="amount">預先要生成的數量</param>
        public PrefabProfile SetPreload(int amount)
        {
            this.PreloadQty = amount;
            // Clamped against the current PoolSize; calling this before SetPoolSize clamps to 0.
            // Example: SetPreload(5) on a new profile gives 0, but SetPoolSize(10).SetPreload(5)
            // gives 5.
            if (PreloadQty > PoolSize)
            {
                PreloadQty = PoolSize;
            }
            return this;
        }

        /// <summary>
        /// 設定此物件池是否容許增長
        /// </summary>
        /// <param name="allowGrow">布林值</param>
        public PrefabProfile SetAllowGrow(bool allowGrow)
        {
            this.AllowGrow = allowGrow;
            return this;
        }

        /// <summary>
        /// 設定物件池的大小
        /// </summary>
        /// <param name="poolSize">此物件池的大小(Max)</param>
        public PrefabProfile SetPoolSize(int poolSize)
        {
            this.PoolSize = poolSize;
            // Setting a size also turns growth off; call SetAllowGrow(true) afterwards to keep
            // growth.
            this.AllowGrow = false; //Pool size defined so growth is disabled by default
            // Example: PreloadQty 8 followed by SetPoolSize(3) leaves PreloadQty at 3.
            if (this.PreloadQty > this.PoolSize)
            {
                this.PreloadQty = this.PoolSize;
            }
            return this;
        }
    }
}
