/*
 * Wraps the slot index of a custom analytics metric.
 */
namespace garlavio
{
	public class CustomMetric
	{
		public readonly int index;

		public CustomMetric(int index)
		{
			this.index = index;
		}
	}
}
