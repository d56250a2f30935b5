namespace PrireLor.Net
{
    /// <summary>
    /// One connection of the game per value; NetMgr keeps a Session for each.
    /// </summary>
    public enum enSocketType
    {
        Login,
    }
}
