// Stand-in for the maker's SharedResources library (not available).
// Holds ViewModel, the base of the launcher's view models.

namespace SharedResources.Mvvm
{
    /// <summary>
    /// Base of view models: PropertyChanged, NotifyPropertyChanged and the GetValue/SetValue
    /// helpers all come from <see cref="ObservableObject"/>.
    /// </summary>
    public partial class ViewModel : ObservableObject
    {
    }
}
