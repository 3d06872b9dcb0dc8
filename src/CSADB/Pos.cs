namespace CSADB
{
    /// <summary>
    /// A point on the screen.
    /// </summary>
    public class Pos
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
