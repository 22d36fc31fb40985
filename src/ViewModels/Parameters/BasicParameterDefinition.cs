using System;
using System.ComponentModel;
using SharedResources.Mvvm;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A switch without a value, e.g. -skipIntro. Whether it is used is kept where the
    /// <see cref="IsEnabledValueAdapter"/> keeps it (usually a setting).
    /// </summary>
    public class BasicParameterDefinition : ViewModel, IBasicParameterDefinition
    {
        private IValueAdapter<bool> _isEnabledValueAdapter;
        private bool _isFavorite;
        private string _subNote;

        public BasicParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter)
        {
            if (isEnabledValueAdapter == null)
                throw new ArgumentNullException("isEnabledValueAdapter");

            Group = group;
            IsVisible = true;
            IsEnabledValueAdapter = isEnabledValueAdapter;
        }

        public ParameterGroup Group { get; private set; }

        public string DisplayText { get; set; }

        public string Description { get; set; }

        public string CommandLineParameter { get; set; }

        /// <summary>
        /// Name used instead of the switch for entries whose switch is empty or shared, e.g.
        /// "[missionFile]".
        /// </summary>
        public string SurrogateName { get; set; }

        public string Id
        {
            get { return string.IsNullOrEmpty(SurrogateName) ? CommandLineParameter : SurrogateName; }
        }

        public GamePlatform[] SupportedPlatforms { get; set; }

        public bool IsAlwaysPresent { get; set; }

        public bool Ignore { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>
        /// A note shown under the entry.
        /// </summary>
        public string SubNote
        {
            get { return _subNote; }
            set { SetValue(ref _subNote, value); }
        }

        public bool IsFavorite
        {
            get { return _isFavorite; }
            set { SetValue(ref _isFavorite, value); }
        }

        public bool IsEnabled
        {
            get { return _isEnabledValueAdapter.Value; }
            set
            {
                if (_isEnabledValueAdapter.Value != value)
                {
                    _isEnabledValueAdapter.Value = value;
                    NotifyPropertyChanged("IsEnabled");
                }
            }
        }

        public IValueAdapter<bool> IsEnabledValueAdapter
        {
            get { return _isEnabledValueAdapter; }
            set
            {
                if (_isEnabledValueAdapter != null)
                    _isEnabledValueAdapter.PropertyChanged -= IsEnabledValueAdapterOnPropertyChanged;
                _isEnabledValueAdapter = value;
                _isEnabledValueAdapter.PropertyChanged += IsEnabledValueAdapterOnPropertyChanged;
                NotifyPropertyChanged("IsEnabled");
            }
        }

        private void IsEnabledValueAdapterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("IsEnabled");
        }

        /// <summary>
        /// The entry's part of the command line, e.g. "-skipIntro".
        /// </summary>
        public override string ToString()
        {
            return "-" + CommandLineParameter;
        }
    }
}
