using System;
using System.Linq;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A switch whose value is a list of folders joined by <see cref="FolderListSeparator"/>,
    /// e.g. -mod=@a;@b.
    /// </summary>
    public class FolderListParameterDefinition : ValueParameterDefinition<string>
    {
        public FolderListParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }

        public string FolderListSeparator { get; set; }

        /// <summary>
        /// Each folder loses surrounding spaces and trailing backslashes; empty items are dropped.
        /// </summary>
        protected override string GetValueText()
        {
            var folders = (Value ?? "")
                .Split(new[] { FolderListSeparator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.Trim().TrimEnd('\\', ' '))
                .Where(t => t.Length > 0);
            return string.Join(FolderListSeparator, folders);
        }
    }
}
