/*
 * Inherits ModStatusToDisplayStringConverter unchanged, adding no behaviour of its own.
 */
namespace Launcher.Components
{
    public class ModStatusToToolTipConverter : ModStatusToDisplayStringConverter
    {

    }
}
