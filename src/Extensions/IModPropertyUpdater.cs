/*
 * Updates the properties of a given extension. The argument is marked NotNull.
 */
namespace Launcher.Extensions
{
    using Models;
    using Utils;

    public interface IModPropertyUpdater
    {
        void UpdateProperties([NotNull]ExtensionInfo extensionInfo);
    }
}
