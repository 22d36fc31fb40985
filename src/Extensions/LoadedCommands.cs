/*
 * Commands aimed at loaded extensions each carry a TaskCompletionSource, through which the handler
 * of a command can complete the sender's task; ChangeExtensionOrder names a moved extension and a
 * target extension.
 */
using System.Threading.Tasks;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class LoadedExtensionCommand
    {
        public TaskCompletionSource<object> TaskCompletionSource { get; set; }
    }

    internal class ChangeExtensionOrder : LoadedExtensionCommand
    {
        public ExtensionInfo MovedExtension { get; set; }

        public ExtensionInfo TargetExtension { get; set; }

        public ChangeExtensionOrder(ExtensionInfo movedExtension, ExtensionInfo targetExtension )
        {
            MovedExtension = movedExtension;
            TargetExtension = targetExtension;
        }
    }
}
