using UnityEngine;

namespace garlavio
{
    /// <summary>
    /// Convenience wrappers; every call goes through PoolingMaster.Instance and fails if no
    /// PoolingMaster has run Awake yet.
    /// </summary>
    public static class PoolingMasterExtensions
    {
        /// <summary>
        /// 在傳統MonoBehaviour上直接使用此擴充方法,可直接呼叫此方法,
        /// 不需特別宣告PoolingMaster.Instance.
        /// </summary>
        /// <param name="target">自動傳入類別</param>
        /// <param name="prefab">To Pool的Prefab</param>
        /// <param name="parent">父節點</param>
        /// <param name="worldPositionStays">布林值,是否在世界座標繼續保持,這會影響到transform的狀態.</param>
        public static GameObject Spawn(this MonoBehaviour target, GameObject prefab,  Transform parent = null, bool worldPositionStays = false)
        {
            return PoolingMaster.Instance.Spawn(prefab, parent, worldPositionStays);
        }


        /// <summary>
        /// 直接依據存在PrefabProfile中的名稱生成,不用因為因為別的類別的Prefab資源相關聯而失去動態化,維持鬆耦合.
        /// 在使用此特性前,記得先在PoolingMaster.PrefabProfile下加上要生成的物件名稱(和在IDE中Char後方的名字建議一致).
        /// </summary>
        /// <param name="target">自動傳入類別</param>
        /// <param name="name">Prefab名稱,用來和PrefabProfile中的名稱做比較,並尋找此名稱的物件.</param>
        /// <param name="parent">父節點</param>
        /// <param name="worldPositionStays">布林值,是否在世界座標繼續保持,這會影響到transform的狀態.</param>
        public static GameObject Spawn(this MonoBehaviour target, string name, Transform parent = null, bool worldPositionStays = false)
        {
            return PoolingMaster.Instance.Spawn(name, parent, worldPositionStays);
        }

        /// <summary>
        /// 在傳統MonoBehaviour上直接使用此擴充方法,將delaySeconds轉為傳入第
        /// 二個參數的function,而不需使用PrefabHandler,其指責是用來當作資料
        /// 的儲存,用來處理一些額外的功能.對MonoBehaviour使用,此方法暫時用來
        /// 針對每一次執行Stop PrefabHandler其所有IEnumerators。
        /// 使用this.Despawn(target)後必接着回傳點，包括直接Return或是Coroutine。
        /// DespawnSelf會強制Stop Coroutines，故有可能不會造成Pooling Master
        /// Despawn該object，並造成memory leak。
        /// </summary>
        /// <param name="target">自動傳入類別</param>
        /// <param name="gameObject">要使用Despawn的GameObject</param>
        /// <param name="delaySeconds">傳入Despawn的延遲時間</param>
        public static void Despawn(this MonoBehaviour target, GameObject gameObject, float delaySeconds)
        {
            // Needs a PrefabHandler on the object; if it has none, GetComponent returns null and
            // the call throws.
            gameObject.GetComponent<PrefabHandler>().DespawnSelf(delaySeconds);
        }

        /// <summary>
        /// 透過此function增加Prefab到PrefabProfile中
        /// </summary>
        public static void AddProfile(this MonoBehaviour target, GameObject prefab, PrefabProfile profile = null)
        {
            PoolingMaster.Instance.AddProfile(prefab, profile);
        }

        //==============================================================================
        /// <summary>
        /// 透過Prefab來呼叫Spawn方法
        /// </summary>
        public static GameObject Spawn(this GameObject prefab)
        {
            // Same as Spawn(prefab, null, false): the object gets no parent and keeps its local
            // transform values.
            return PoolingMaster.Instance.Spawn(prefab, null, false);
        }

        /// <summary>
        /// 透過Prefab來呼叫Spawn方法,額外設定parent,worldPositionStays
        /// </summary>
        public static GameObject Spawn(this GameObject prefab, Transform parent, bool worldPositionStays)
        {
            return PoolingMaster.Instance.Spawn(prefab, parent, worldPositionStays);
        }

        /// <summary>
        /// 若是已經是執行Spawn生成出來的物件,則可以直接來叫此Despawn來替換Destroy
        /// </summary>
        public static void Despawn(this GameObject gameObject)
        {
            // The object must have been spawned through the pool so its PrefabHandler knows the
            // prefab; otherwise it is destroyed with a warning.
            PoolingMaster.Instance.Despawn(gameObject);
        }

        /// <summary>
        /// 在傳統GameObject上直接使用此擴充方法,將delaySeconds轉為傳入第
        /// 二個參數的function,而不需使用PrefabHandler,其指責是用來當作資料
        /// 的儲存,用來處理一些額外的功能.對MonoBehaviour使用,此方法暫時用來
        /// 針對每一次執行Stop PrefabHandler其所有IEnumerators。
        /// 使用this.Despawn(target)後必接着回傳點，包括直接Return或是Coroutine。
        /// DespawnSelf會強制Stop Coroutines，故有可能不會造成Pooling Master
        /// Despawn該object，並造成memory leak。
        /// </summary>
        /// <param name="gameObject">要使用Despawn的GameObject</param>
        /// <param name="delaySeconds">傳入Despawn的延遲時間</param>
        public static void Despawn(this GameObject gameObject, float delaySeconds)
        {
            // Same rules as the MonoBehaviour overload: a PrefabHandler is required, and the delay
            // is cancelled if the object is despawned or deactivated first.
            gameObject.GetComponent<PrefabHandler>().DespawnSelf(delaySeconds);
        }

        /// <summary>
        /// 透過此function增加Prefab到PrefabProfile中
        /// </summary>
        public static void AddProfile(this GameObject prefab, PrefabProfile profile = null)
        {
            PoolingMaster.Instance.AddProfile(prefab, profile);
        }
    }
}
