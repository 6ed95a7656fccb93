namespace Almevia
{
    /// <summary>
    /// Various Positional elements
    /// </summary>
    public enum Positions
    {
        eLeft,
        eRight,
        eBottom,
        eTop,
        eBottomLeft,
        eBottomRight,
        eTopLeft,
        eTopRight,
    }
}
