/*
 * Switches a progress area between two pages, index 0 and index 1, where index 1 is selected while
 * the BattlEye model is active. It listens for Status and IsActive changes on the BattlEye model
 * and jumps to 1 when that model turns active, or back to 0 when it turns inactive. Previous and
 * next commands let the user move between the pages, but moving to 1 is allowed only while
 * BattlEye is active. Every set of SelectedIndex refreshes the can-execute state of both commands.
 */
using System;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    internal class UniversalProgressBarViewModel : ViewModel, IUniversalProgressBarViewModel
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        private readonly NotifyingProperty<IBattlEyeProgressBarViewModel> BattlEyeProgressBarViewModelProperty = N.Create<IBattlEyeProgressBarViewModel>("BattlEyeProgressBarViewModel");
        private readonly NotifyingProperty<IMainProgressBarViewModel> MainProgressBarViewModelProperty = N.Create<IMainProgressBarViewModel>("MainProgressBarViewModel");

        /// <summary>
        /// Only 0 and 1 are used; both commands clamp to this range.
        /// </summary>
        private readonly NotifyingProperty<int> SelectedIndexProperty = N.Create<int>("SelectedIndex", 0);
        private readonly NotifyingProperty<bool> BattleEyeIsActiveProperty = N.Create<bool>("IsBattlEyeStatusActive");

        public IBattlEyeProgressBarViewModel BattlEyeProgressBarViewModel
        {
            get { return GetValue<IBattlEyeProgressBarViewModel>(BattlEyeProgressBarViewModelProperty); } set { SetValue(BattlEyeProgressBarViewModelProperty, value); }
        }

        public IMainProgressBarViewModel MainProgressBarViewModel
        {
            get { return GetValue<IMainProgressBarViewModel>(MainProgressBarViewModelProperty); } set { SetValue(MainProgressBarViewModelProperty, value); }
        }

        public bool IsBattlEyeStatusActive
        {
            get { return GetValue<bool>(BattleEyeIsActiveProperty); } private set { SetValue(BattleEyeIsActiveProperty, value);}
        }

        public int SelectedIndex
        {
            get { return GetValue<int>(SelectedIndexProperty); }
            set
            {
                SetValue(SelectedIndexProperty, value);
                // Both commands refresh after every set, even when the value is unchanged, and
                // InvalidateRequerySuggested makes WPF requery the bound controls.
                PreviousStatusBar.Update();
                NextStatusBar.Update();
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }

        public RelayCommand PreviousStatusBar{ get; private set; }

        public RelayCommand NextStatusBar { get; private set; }

        public UniversalProgressBarViewModel(IMainProgressBarViewModel mainProgressBarViewModel, IBattlEyeProgressBarViewModel battlEyeProgressBarViewModel)
        {
            BattlEyeProgressBarViewModel = battlEyeProgressBarViewModel;
            MainProgressBarViewModel = mainProgressBarViewModel;

            // Until the first Status or IsActive change arrives, IsBattlEyeStatusActive stays
            // false and the index stays 0, even if the model is already active.
            BattlEyeProgressBarViewModel.PropertyChanged += BattlEyeProgressBarViewModelOnPropertyChanged;

            PreviousStatusBar = new RelayCommand(() =>
            {
                if (SelectedIndex > 0)
                {
                    // From 1 this moves to 0; at 0 the command is disabled and its body does
                    // nothing.
                    SelectedIndex = Math.Max(0, SelectedIndex - 1);
                }
            }, () => SelectedIndex > 0);

            NextStatusBar = new RelayCommand(() =>
            {
                // Moves from 0 to 1 only while BattlEye is active; the same condition gates
                // can-execute, so on index 0 with BattlEye inactive the next button is disabled.
                if (SelectedIndex < 1
                    && IsBattlEyeStatusActive)
                    SelectedIndex = Math.Min(1, SelectedIndex + 1);
            }, () => SelectedIndex < 1
                && IsBattlEyeStatusActive);
        }

        private void BattlEyeProgressBarViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Property names are matched as literal strings, and all other property changes are
            // ignored.
            if (e.PropertyName == "Status" || e.PropertyName == "IsActive")
            {
                IsBattlEyeStatusActive = BattlEyeProgressBarViewModel.IsActive;
                // This overrides the user's choice of page; e.g. if the user is on page 0 when
                // BattlEye becomes active, the selection still jumps to 1.
                SelectedIndex = BattlEyeProgressBarViewModel.IsActive ? 1 : 0;
                Logger.DebugFormat("Status changed: IsActive:{0}, SelectedIndex:{1}", IsBattlEyeStatusActive, SelectedIndex); 
                PreviousStatusBar.Update();
                NextStatusBar.Update();
            }
        }
    }
}
