/// <summary>
/// Integer codes 0 to 3 for the four swipe directions.
/// </summary>
public static class SwipeDirection
{
    public const int UP = 0;
    public const int DOWN = 1;
    public const int LEFT = 2;
    public const int RIGHT = 3;
}
