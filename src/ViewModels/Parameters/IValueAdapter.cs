using System.ComponentModel;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// Reads and writes one value of a parameter definition where it is kept (a setting, a
    /// property of another view model, a constant). PropertyChanged is raised with the name
    /// "Value" when the kept value changes.
    /// </summary>
    public interface IValueAdapter<T> : INotifyPropertyChanged
    {
        /// <summary>
        /// Name of the property the value is kept in, or null when it is kept nowhere.
        /// </summary>
        string PropertyName { get; }

        T Value { get; set; }
    }
}
