/// <summary>
/// Empty struct with no fields; only its type carries meaning.
/// </summary>
public struct BackToGameMessage {
}
