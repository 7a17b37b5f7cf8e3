/// <summary>
/// Holds Red, Black and None; a default Camp value is Red, the first member.
/// </summary>
public enum Camp
{
    Red,
    Black,
    None
}
