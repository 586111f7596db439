/// <summary>
/// Empty struct with no fields; ListPopup.OnHide sends it through SendMessage.
/// </summary>
public struct DeleteBlockInList {
}
