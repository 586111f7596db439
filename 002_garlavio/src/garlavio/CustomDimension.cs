/*
 * Wraps the slot index of a custom analytics dimension.
 */
namespace garlavio
{
	public class CustomDimension
	{
		public readonly int index;

		public CustomDimension(int index)
		{
			this.index = index;
		}
	}
}
