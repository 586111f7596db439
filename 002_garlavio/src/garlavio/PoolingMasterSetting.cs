/*
 * ScriptableObject asset, created from the Assets menu, holding the prefab profiles PoolingMaster
 * registers and preloads in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace garlavio
{
    [CreateAssetMenu(fileName = "PoolingMasterSetting", menuName = "PoolingMaster Settings", order = 1)]
    public class PoolingMasterSetting : ScriptableObject
    {
        public bool hideInHierarchy;
        public List<PrefabProfile> PrefabProfiles = new List<PrefabProfile>();
    }
}
