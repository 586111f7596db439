/// <summary>
/// Data for RewardPopup: a title and message to show, plus the counts added to Return (undo), Clean
/// and Magic.
/// </summary>
public class RewardPopupArg
{
    public string title;
    public string message;
    public int undo;
    public int clean;
    public int magic;

    public RewardPopupArg(string title, string message, int undo, int clean, int magic)
    {
        this.title = title;
        this.message = message;
        this.undo = undo;
        this.clean = clean;
        this.magic = magic;
    }
}
