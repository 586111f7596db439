using Facebook.Unity;
using UnityEngine;

public class FacebookController : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // Null arguments leave the SDK's init and hide-unity callbacks unset.
        FB.Init(null, null, null);
    }
}
