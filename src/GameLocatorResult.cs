namespace Launcher
{
    /// <summary>
    /// Outcome of one probe. Only GameFolder, the executable paths and the BattlEye path are set
    /// when RunError is Ok.
    /// </summary>
    public struct GameLocatorResult
    {
        public RunError RunError { get; set; }

        public string GameExecutablePath { get; set; }

        public string GameExecutablePath64 { get; set; }

        public string BattlEyeExecutablePath { get; set; }

        public string GameFolder { get; set; }

        public override string ToString()
        {
            return string.Format(
                "RunError: {0}, GameExecutablePath: {1}, GameExecutablePath64: {2}, BattlEyeExecutablePath: {3}, GameFolder: {4}", 
                RunError, 
                GameExecutablePath, 
                GameExecutablePath64, 
                BattlEyeExecutablePath, 
                GameFolder);
        }
    }
}
