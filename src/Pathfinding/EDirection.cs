namespace Rentetor.ValleLia.Pathfinding
{
    /// <summary>
    /// A direction on the room grid: None asks for none in particular, Unspecified is a direction left open.
    /// </summary>
    public enum EDirection
    {
        None,
        Unspecified,
        Up,
        Right,
        Down,
        Left
    }
}
