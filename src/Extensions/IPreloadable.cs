/*
 * Synchronous counterpart of IAsyncPreloadable: it restores state from a string and saves it as
 * one.
 */
namespace Launcher.Extensions
{
    public interface IPreloadable
    {
        void PreloadData(string data);
        string SaveData();
    }
}
