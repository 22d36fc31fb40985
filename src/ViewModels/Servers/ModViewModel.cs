using Launcher.Extensions.Models;
using SharedResources.Mvvm;
using System;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Describes one mod a server lists, together with how it matched a locally known extension.
    /// </summary>
    public class ModViewModel : ViewModel
    {
        public ModViewModel()
        {
        }

        public string ModName { get; set; }
        public uint Hash { get; set; }
        public ulong SteamId { get; set; }
        public bool IsOptional { get; set; }
        public bool IsRequired { get; set; }

        /// <summary>
        /// The extension information matched with data provided by the server.
        /// </summary>
        private ExtensionInfo _matchedExtension;
        /// <summary>
        /// Setters go through SetValue so bound views are notified when the match is resolved
        /// later.
        /// </summary>
        public ExtensionInfo MatchedExtension
        {
            get { return _matchedExtension; }
            set { SetValue(ref _matchedExtension, value, "MatchedExtension"); }
        }

        /// <summary>
        /// Type of match between the extension data and the data provided by the server.
        /// </summary>
        private ExtensionMatchType _matchType;
        public ExtensionMatchType MatchType
        {
            get { return _matchType; }
            set { SetValue(ref _matchType, value, "MatchType"); }
        }

        /// <summary>
        /// Null means no signature check result is known yet; true and false are check outcomes.
        /// </summary>
        private bool? _passedSignatureCheck;
        /// <summary>
        /// Value indicating whether the mod passed the signature check.
        /// </summary>
        public bool? PassedSignatureCheck
        {
            get { return _passedSignatureCheck; }
            set { SetValue(ref _passedSignatureCheck, value, "PassedSignatureCheck"); }
        }
    }
}
