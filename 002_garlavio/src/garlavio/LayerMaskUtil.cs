using UnityEngine;

namespace garlavio {
    public class LayerMaskUtil {

        /// <summary>
        /// Checks if a layermask contains a specific layer.
        /// </summary>
        /// <returns><c>true</c>, if layer was containsed, <c>false</c> otherwise.</returns>
        /// <param name="layerMask">Layer mask target.</param>
        /// <param name="layer">Layer want to check exist in mask.</param>
        public static bool ContainLayer(LayerMask layerMask, int layer)
        {
            // LayerMask converts to its int bit field; layer 5 tests bit 1 << 5 = 32. C# masks the
            // shift count, so layers must be 0 to 31.
            if(((1 << layer) & layerMask) != 0)
            {
                return true;
            }

            return false;
        }

        //Add layer to layer mask
        public static LayerMask AddLayer(LayerMask layerMask, int layer)
        {
            // Returns a new mask; the LayerMask argument is a value and stays unchanged.
            return ((1 << layer) | layerMask);
        }
    }
}
