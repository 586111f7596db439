/*
 * Tags a field with a message, a severity and whether the message follows the property.
 */
using UnityEngine;

namespace garlavio
{
	public class InformationAttribute : PropertyAttribute {
		public enum InformationType {
			None = 2,
			Info = 1,
			Warning = 3,
			Error = 0
		}
			
		#region PROPERTY_INFORMATION_ATTRIBUTE
		public InformationAttribute(string message, InformationType type = InformationType.Info, bool messageAfterProperty = false){}
		#endregion
	}
}
