/*
 * Checks an extension's integrity and returns a result object.
 */
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    internal interface IModIntegrityChecker
    {
        IModIntegrityCheckerResult Check(ExtensionInfo extension);
    }
}
