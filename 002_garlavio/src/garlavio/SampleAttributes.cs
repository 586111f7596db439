/*
 * Shows InformationAttribute on a field: hp carries an info-level message that is not placed after
 * the property.
 */
using UnityEngine;

namespace garlavio
{
	public class SampleAttributes : MonoBehaviour {
		// A minimal example : an information box
		[InformationAttribute("You need to define what layer(s) this character will consider a walkable platform/moving platform etc. By default, you want Platforms, MovingPlatforms, OneWayPlatforms, MovingOneWayPlatforms, in this order.",InformationAttribute.InformationType.Info,false)]
		public float hp;
	}
}
