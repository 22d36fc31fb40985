/*
 * Dialog size presets, plus Custom and sizing to content.
 */
namespace Launcher.Controls
{
    public enum ModalDialogStandardSize
    {
        Large,

        Medium,

        Small,

        Long,

        Custom,

        SizeToContent,
    }
}
