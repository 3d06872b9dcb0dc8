namespace CSADB
{
    /// <summary>
    /// What am start is given, valued by its option letter's character code.
    /// </summary>
    public enum Intent
    {
        Action = 'a',
        Category = 'c',
        Component = 'n',
    }
}
