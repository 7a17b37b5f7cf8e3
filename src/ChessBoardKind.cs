/// <summary>
/// Serializable so Unity can show and save fields of this type; the default value is UnReachable.
/// </summary>
[System.Serializable]
public enum ChessBoardKind
{
    UnReachable,
    Empty,
    HasReached
}
