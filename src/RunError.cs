namespace Launcher
{
    /// <summary>
    /// Describes exit codes that attempting to start Arma3 can result with
    /// - as they are described in Launcher.RunArma3() return description.
    /// </summary>
    public enum RunError
    {
        /// <summary>
        /// Ok is zero so that a default or uninitialised value reads as success, and OkElevated is
        /// also a successful start.
        /// </summary>
        Ok = 0,
        Failed,
        RegistryCorrupted,
        InstallDirNotFound,
        GameExecutableNotFound,
        BEExeNotFound,
        OkElevated,
        Cancelled
    }
}
