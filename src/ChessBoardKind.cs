[System.Serializable]
public enum ChessBoardKind
{
    CantReach,
    Empty,
    HasReached
}
