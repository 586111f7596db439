/*
 * Keeps one PoolSession per prefab as a singleton that survives scene loads, and routes spawn and
 * despawn requests to it. Awake fills the prefab and name lookup tables from settings and preloads
 * each session. Spawn by prefab makes a default session on first use, while Spawn by name only
 * finds sessions whose profile has a non-empty name. Despawn first calls OnDespawn on every
 * IDespawnHandler of the object. It then uses the object's PrefabHandler.Prefab to find the
 * session that takes it back, or destroys the object when that fails.
 */
using System.Collections.Generic;
using UnityEngine;

namespace garlavio
{
    /// <summary>
    /// PoolingMaster是一個用來生成Unity 內建的Prefabs的管理器,
    /// 用來取代原生的Instantiate和Destroy,透過Spawn和Despawn來存取
    /// 已存進去的profiles的Prefabs,以最大化發揮此物件池的效益,可以
    /// 在PoolingMaster底下的PrefabProfiles加入要Pool的Prefab,裡面包含的設定值:
    /// 
    /// 1.Prefab:需要被PoolingMaster管理的Prefab,只能使用字串查詢
    /// 2.PreloadQty:開始時生成出來的數量(也就是初始化的時候會生成的物件數量,
    /// 但如果PreloadQty大於PoolSize,則會等於PoolSize數量)
    /// 3.AllowGrow:是否允許此Pool容量增長.
    /// 4.(option)PoolSize:此Pool的容量大小.
    /// 
    /// 使用方法:
    /// 只需透過Spawn和Despawn兩個方法來代替原來的Instantiate和Destroy,
    /// 舉Instantiate的使用方法為例子,只需要將PoolingMaster.Instance.Spawn放在開頭就行:
    /// Instantiate(Prefab);->PoolingMaster.Instance.Spawn(Prefab)即會透過此Pool來管理Prefab,
    /// 
    /// 生成所有的物件都會被生成到PoolingMaster底下,管理該物件生命週期的處理也會被包含在ISpawnHandler和IDespawnHandler中,
    /// 提供了OnSpawn(),OnDespawn()這兩個function可加入該功能.
    /// 
    /// 或透過個方法:
    /// 
    /// 1.直接在MonoBehaviour裡面直接呼叫而不指定物件:
    ///   this.Spawn(prefab),this.Despawn(prefab)
    ///   
    /// 2.直接在帶有MonoBehaviour的gameobject上呼叫Spawn(),Despawn()
    /// 
    /// </summary>
    public class PoolingMaster : MonoBehaviour
    {

        /// <summary>
        /// Single instance shared by every Spawn and Despawn call; it stays null until the first
        /// PoolingMaster runs Awake.
        /// </summary>
        private static PoolingMaster _Instance = null;

        /// <summary>
        /// Asset whose PrefabProfiles are registered in Awake; when null the pool starts empty and
        /// sessions are only made on demand.
        /// </summary>
        public PoolingMasterSetting settings;

        /// <summary>
        /// Session for each prefab asset; Despawn finds an instance's entry through the prefab
        /// stored in its PrefabHandler.
        /// </summary>
        public Dictionary<GameObject, PoolSession> sessionDict;

        /// <summary>
        /// Same sessions keyed by profile name, holding only profiles whose name is non-empty;
        /// Spawn(string) searches only here.
        /// </summary>
        public Dictionary<string, PoolSession> nameSessionDict;

        public static PoolingMaster Instance
        {
            get
            {
                return _Instance;
            }
        }

        private void Awake()
        {
            // The first PoolingMaster to wake becomes the instance and survives scene loads; any
            // later one removes its own GameObject, so its settings are never registered.
            if (_Instance == null)
            {
                _Instance = this;
                DontDestroyOnLoad(_Instance);
                OnInitialized();
            }
            else
            {
                Destroy(gameObject);
                return;
            }
        }

        private void OnInitialized()
        {
            sessionDict = new Dictionary<GameObject, PoolSession>();
            nameSessionDict = new Dictionary<string, PoolSession>();

            if (settings != null)
            {
                for (int i = 0; i < settings.PrefabProfiles.Count; i++)
                {
                    PrefabProfile profile = settings.PrefabProfiles[i];
                    PoolSession session = new PoolSession(profile);
                    // Dictionary.Add throws when two profiles share a prefab or a non-empty name,
                    // which stops the loop at that profile.
                    sessionDict.Add(profile.Prefab, session);

                    if (!string.IsNullOrEmpty(profile.name))
                    {
                        nameSessionDict.Add(profile.name, session);
                    }

                    // Preload runs only after the session is registered.
                    session.Preload();
                }
            }
        }

        /// <summary>
        /// 透過Prefab建立一著PoolSession
        /// </summary>
        /// <param name="profile">放Null,會用預設的PrefabProfile.Build(prefab)</param>
        public void AddProfile(GameObject prefab, PrefabProfile profile = null)
        {
            if (profile == null)
            {
                profile = PrefabProfile.Build(prefab);
            }

            // When the prefab already has a session, the passed profile is ignored, so its size
            // and growth settings do not apply.
            PoolSession session = null;
            //如果沒有去找到相對應的PoolSession,會新建一個
            if (!sessionDict.TryGetValue(prefab, out session))
            {
                session = new PoolSession(profile);
                session.Preload();

                sessionDict.Add(prefab, session);

                // A profile made by PrefabProfile.Build has no name, so its session is reachable
                // only through the prefab.
                if (!string.IsNullOrEmpty(profile.name))
                {
                    nameSessionDict.Add(profile.name, session);
                }
            }
        }

        /// <summary>
        /// 取代傳統Instatiate的作法:
        /// 會透過PoolSession尋找相對應的Prefab是否存在,若無則會新建一個,以prefab為Key填入dict中.
        /// 反之則會直接使用,此動作會取代傳統的Instantiate以減少Garbage的衍生.
        /// </summary>
        public GameObject Spawn(GameObject prefab, Transform parent = null, bool worldPositionStays = false)
        {
            PoolSession session = null;
            if (!sessionDict.TryGetValue(prefab, out session))
            {
                // Sessions made here use a default profile (PreloadQty 0, PoolSize 0, AllowGrow
                // true) and are never added to nameSessionDict.
                session = new PoolSession(PrefabProfile.Build(prefab));
                session.Preload();

                sessionDict.Add(prefab, session);
            }

            return session.Spawn(parent, worldPositionStays);
        }

        /// <summary>
        /// 透過名字生成GameObject,傳入的名字為PoolingMaster.PrefabProfiles裡的Prefab名字
        /// </summary>
        public GameObject Spawn(string name, Transform parent = null, bool worldPositionStays = false)
        {
            PoolSession session = null;
            if (!nameSessionDict.TryGetValue(name, out session))
            {
                CLog.Err(this, "Could not found profile by " + name);
                // Returns null for an unknown name, so callers must check the result.
                return null;
            }

            return session.Spawn(parent, worldPositionStays);
        }

        /// <summary>
        /// 取代傳統Destroy的作法,會先讀取Spawn的物件是否有IDespawnHandler,若有則會調用OnDespawn功能.
        /// </summary>
        public void Despawn(GameObject gameObject)
        {
            // Every handler runs before the object is returned or destroyed; PrefabHandler's
            // handler stops its pending delayed despawn coroutines.
            IDespawnHandler[] despawnHandlers = gameObject.GetComponents<IDespawnHandler>();

            if (despawnHandlers != null)
            {
                for (int i = 0; i < despawnHandlers.Length; i++)
                {
                    despawnHandlers[i].OnDespawn();
                }
            }

            PrefabHandler prefabHandler = gameObject.GetComponent<PrefabHandler>();

            // The PrefabHandler's Prefab is the only link from an instance back to its session.
            if (prefabHandler != null && prefabHandler.Prefab != null)
            {
                PoolSession session = null;

                if (sessionDict.TryGetValue(prefabHandler.Prefab, out session))
                {
                    // When IsAvailable is false the session does not take the instance back, and
                    // the object is destroyed through its PrefabHandler.
                    if (session.IsAvailable())
                    {
                        session.Despawn(gameObject);
                    }
                    else
                    {
                        prefabHandler.DestroyByPoolingMaster();
                    }
                }
                else
                {
                    // An instance whose prefab has no session is only logged and stays in the
                    // scene as it is.
                    CLog.Err(this, "Could not found session for instance of " + prefabHandler.Prefab + " prefab!");
                }
            }
            else
            {
                // Objects not made by this pool, or missing their Prefab reference, are destroyed
                // outright.
                Destroy(gameObject);
                CLog.Warn(this, "Destroyed gameobject " + gameObject.name + " because of missing original prefab");
            }
        }

    }
}
