namespace Launcher.Steam.Servers
{
    /// <summary>
    /// Which of the Steam server lists a query reads.
    /// </summary>
    public enum ListType
    {
        Internet = 0,
        Favorite = 1,
        Friends = 2,
        Recent = 3
    }
}
