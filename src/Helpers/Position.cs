namespace Misadex.ConsoleMvp.Helpers
{
    /// <summary>
    /// Place of a component on the screen: X is the column, Y the row.
    /// </summary>
    public struct Position
    {
        public Position(int x, int y)
            : this()
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }

        public int Y { get; private set; }
    }
}
