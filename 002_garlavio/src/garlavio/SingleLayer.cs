/*
 * Holds one layer index as a serializable inspector value, and its property accepts only 1 to 31.
 */
using UnityEngine;

namespace garlavio
{
    [System.Serializable]
    public class SingleLayer
    {
        [SerializeField]
        private int layerIndex;

        public int LayerIndex
        {
            get
            {
                return layerIndex;
            }
            set
            {
                // Out-of-range values, including 0, are ignored and the previous index stays, so
                // From(40) yields 0.
                if (value > 0 && value < 32)
                    layerIndex = value;
            }
        }

        public static SingleLayer From(int layerIndex)
        {
            return new SingleLayer
            {
                LayerIndex = layerIndex
            };
        }
    }
}
