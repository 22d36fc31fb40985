/*
 * A load action that wraps a locally known extension. The caller sets flags recording which kinds
 * of match apply: name, hash, signature or any.
 */
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    public class UseSuggestedAction : ServerModAction
        , ILoadModAction
    {
        public UseSuggestedAction(ExtensionInfo extension)
        {
            Extension = extension;
        }

        public ExtensionInfo Extension { get; set; }
        public bool IsNameMatch { get; set; }
        public bool IsHashMatch { get; set; }
        public bool IsSignatureMatch { get; set; }
        public bool IsAnyMatch { get; set; }
    }
}
