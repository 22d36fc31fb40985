namespace Launcher.ViewModels
{
    /// <summary>
    /// Kind of a news post, taken from the feed's "type" field.
    /// </summary>
    public enum ReportType
    {
        SitRep,
        TechRep,
        SpotRep,
        OpRep
    }
}
