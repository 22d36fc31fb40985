// Stand-in for the maker's SharedResources library (not available).
// Holds the close-request contracts between dialog view models and their windows:
// IRequestCloseViewModel, IRequestCloseDialogViewModel, RequestCloseDialogEventArgs, IDialogService.

using System;
using System.Threading.Tasks;
using System.Windows;

namespace SharedResources.Mvvm
{
    /// <summary>A view model that asks its window to close.</summary>
    public interface IRequestCloseViewModel
    {
        event EventHandler RequestClose;
    }

    /// <summary>A view model that asks its dialog window to close with a dialog result.</summary>
    public interface IRequestCloseDialogViewModel
    {
        event EventHandler<RequestCloseDialogEventArgs> RequestClose;
    }

    public class RequestCloseDialogEventArgs : EventArgs
    {
        public RequestCloseDialogEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        /// <summary>Value for Window.DialogResult.</summary>
        public bool? DialogResult { get; }
    }

    /// <summary>Shows a window as a dialog of the main window; the task ends when it closes.</summary>
    public interface IDialogService
    {
        Task ShowDialog(Window window, Action afterShow);
    }
}
