/*
 * Operations a modal dialog calls on the element that hosts it. They show the overlay, close with
 * a nullable result, and place the heading, message, icon and button bar. The rest report size,
 * scroll and spinner changes.
 */
using System.Windows;

namespace Launcher.Controls
{
    public interface IModalDialogHost
    {
        void ShowOverlay(bool show);

        void CloseDialog(bool? result);

        void SetButtonBar(FrameworkElement buttonBar);

        void SetHeading(FrameworkElement heading);

        void SetMessage(object message);

        void SetMessageIcon(object icon);

        void HideMessage();

        void FreezeForResize();

        void UnfreezeForResize();

        void OnRequestedSizeChanged();

        void OnScrollVisibilityChanged();

        void OnMessageSpinnerVisibilityChanged();
    }
}
