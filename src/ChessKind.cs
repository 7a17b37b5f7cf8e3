/// <summary>
/// Lists None plus seven other kinds; None is first, so it is the default value.
/// </summary>
public enum ChessKind
{
    None,
    Jiang,
    Shi,
    Xiang,
    Ju,
    Ma,
    Pao,
    Zu
}
