/// <summary>
/// TeachObject sets WaitForTouch when its last page is passed; Teaching is the default value.
/// </summary>
public enum GameState
{
    Teaching,
    WaitForTouch,
    WaitForMove,
    Moving,
    CantTouch,
    NothingCanDo
}
