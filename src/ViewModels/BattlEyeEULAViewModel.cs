/*
 * Backs a dialog that asks the user to accept or decline an agreement. Decline and Accept each
 * raise RequestClose, carrying false or true for the dialog host to act on. OpenBattlEyePage opens
 * whatever URL string the view passes as the command parameter through the browser helper.
 */
using System;
using System.Windows.Input;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Strings = Launcher.Strings;

namespace Launcher.ViewModels
{
    internal class BattlEyeEULAViewModel : ViewModel, IRequestCloseDialogViewModel
    {
        public event EventHandler<RequestCloseDialogEventArgs> RequestClose;

        public ICommand Decline { get; private set; }
        public ICommand Accept { get; private set; }
        public ICommand OpenBattlEyePage { get; private set; }

        public BattlEyeEULAViewModel()
        {
            Decline = new RelayCommand(() => RequestClose.Raise(this, new RequestCloseDialogEventArgs(false)));
            Accept = new RelayCommand(() => RequestClose.Raise(this, new RequestCloseDialogEventArgs(true)));
            OpenBattlEyePage = new RelayCommand<string>(param =>
            {
                Utils.BrowserUtils.TryOpenUrl(param.ToString());
            });
        }
    }
}
