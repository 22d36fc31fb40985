namespace Launcher.Steam.Servers
{
    /// <summary>
    /// One mod of a server's rules.
    /// </summary>
    public class ServerModInfo
    {
        public string Name { get; set; }

        public uint Hash { get; set; }

        /// <summary>
        /// The workshop id; 0 for a mod that is not on the workshop.
        /// </summary>
        public ulong PublishedId { get; set; }

        public bool IsOptionalOnServer { get; set; }

        public bool IsRequiredByMission { get; set; }
    }
}
