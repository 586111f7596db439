/*
 * A PropertyAttribute with no members, whose only information is its presence on a field.
 */
using UnityEngine;

namespace garlavio
{
	public class ReadOnlyAttribute : PropertyAttribute {}
}
