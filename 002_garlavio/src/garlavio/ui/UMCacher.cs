/*
 * MonoBehaviour whose Start and Update have empty bodies, so it adds no behaviour.
 */
using UnityEngine;

namespace garlavio.ui
{
	public class UMCacher : MonoBehaviour
	{
		void Start () {
			
		}

		void Update () {
			
		}
	}
}
