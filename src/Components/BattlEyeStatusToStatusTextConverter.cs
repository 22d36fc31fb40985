/*
 * A one-way WPF converter that turns a BattlEye status code into the matching localized text from
 * Strings for display; a null value and any code without a case give null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Launcher.Components
{
    internal class BattlEyeStatusToStatusTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Casting to the nullable enum lets a null binding value fall through to the default
            // case instead of throwing.
            var statusCode = (BattlEyeStatusCode?) value;
            switch (statusCode)
            {
                case BattlEyeStatusCode.InstallingService:
                    return Strings.BEInstalling;
                case BattlEyeStatusCode.Installed:
                    return Strings.BEInstalled;
                case BattlEyeStatusCode.InstallFailed:
                    return Strings.BEInstallFailed;
                case BattlEyeStatusCode.Starting:
                    return Strings.BEStarting;
                case BattlEyeStatusCode.StartFailed:
                    return Strings.BEStartupFailed;
                case BattlEyeStatusCode.CommunicationFailed:
                    return Strings.BESCommFailed;
                case BattlEyeStatusCode.Updating:
                    return Strings.BEUpdating;
                case BattlEyeStatusCode.UpdateFailed:
                    return Strings.BESUpdateFailed;
                case BattlEyeStatusCode.LaunchingGame:
                    return Strings.BELaunching;
                case BattlEyeStatusCode.LaunchFailed:
                    return Strings.BELaunchFailed;
                case BattlEyeStatusCode.InitializationFailed:
                    return Strings.BEFileBlockingNote;
                case BattlEyeStatusCode.FileLoadingBlocked:
                    return Strings.BEFileBlocked;
                // Null text for unknown or null codes means the bound element shows nothing.
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way: a binding that writes the text back would throw here.
            throw new NotImplementedException();
        }
    }
}
