/*
 * Restores state asynchronously from a string and saves it back as one.
 */
using System.Threading.Tasks;

namespace Launcher.Extensions
{
    public interface IAsyncPreloadable
    {
        Task PreloadData(string data);
        string SaveData();
    }
}
