/// <summary>
/// Carries the new level of a block that has just combined.
/// </summary>
public struct AddScoreMessage {
	public readonly int Level;
	public AddScoreMessage(int level) {
		Level = level;
	}
}
