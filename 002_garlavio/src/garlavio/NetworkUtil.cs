using UnityEngine;

namespace garlavio
{
    public class NetworkUtil
    {

        /// <summary>
        /// Checks the net work connection.
        /// </summary>
        /// <returns><c>true</c>, if net work connection was hased, <c>false</c> otherwise.</returns>
        public static bool HasNetworkConnection()
        {
            // Reports only whether a carrier or local network is available, not whether a request
            // will succeed.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
}
