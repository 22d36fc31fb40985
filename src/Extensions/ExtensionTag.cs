namespace Launcher.Extensions
{
    /// <summary>
    /// Values of ExtensionInfo.Tag: where an extension comes from.
    /// </summary>
    public static class ExtensionTag
    {
        public const int Steam = 1;

        public const int Pbo = 2;

        public const int Directory = 3;
    }
}
