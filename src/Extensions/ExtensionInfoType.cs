namespace Launcher.Extensions
{
    /// <summary>
    /// Values of ExtensionInfoDto.ExtensionType: the kind of ExtensionInfo a stored entry was saved
    /// from.
    /// </summary>
    public static class ExtensionInfoType
    {
        public const int AddonInfo = 1;

        public const int ModInfo = 2;
    }
}
