namespace CSADB
{
    /// <summary>
    /// pm list packages' filters, each valued by its option letter's character code.
    /// </summary>
    public enum PackagerModule
    {
        All = 0,
        Disabled = 'd',
        Enabled = 'e',
        System = 's',
        ThirdParty = '3',
    }
}
