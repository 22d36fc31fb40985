using System.Collections.ObjectModel;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The BattlEye status page: the messages BattlEye and the launcher reported for the runs of
    /// this session.
    /// </summary>
    public class BattlEyeViewModel : ViewModel
    {
        public BattlEyeViewModel()
        {
            Messages = new ObservableCollection<BattlEyeMessageViewModel>();
            ClearMessages = new RelayCommand(() => Messages.Clear(), () => Messages.Count > 0);
            Messages.CollectionChanged += (sender, args) => ClearMessages.Update();
        }

        public ObservableCollection<BattlEyeMessageViewModel> Messages { get; private set; }

        public RelayCommand ClearMessages { get; private set; }
    }
}
