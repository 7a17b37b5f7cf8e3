/// <summary>
/// UIManager's Escape handling branches on this value; SELECT is also what UIManager sets on first
/// Awake.
/// </summary>
public enum SceneKind
{
    SELECT,
    GAME,
    ZHIFUBAO,
    CLEAR
}
