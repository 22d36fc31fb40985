namespace Launcher.Extensions.Models
{
    /// <summary>
    /// Represents a label that can be shown on an <see cref="ExtensionInfo"/>.
    /// </summary>
    public abstract class ExtensionLabel
    {
        /// <summary>
        /// Free-form data attached to the label.
        /// </summary>
        public object Tag { get; set; }
    }
}
