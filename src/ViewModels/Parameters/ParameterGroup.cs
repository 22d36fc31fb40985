using SharedResources;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A heading of the parameters page (basic, advanced, client, …) with the number of its
    /// parameters that are in use.
    /// </summary>
    public class ParameterGroup : ObservableObject
    {
        private int _enabledParametersCount;

        public ParameterGroup(string displayText, string name)
        {
            DisplayText = displayText;
            Name = name;
        }

        public string DisplayText { get; private set; }

        public string Name { get; private set; }

        public int EnabledParametersCount
        {
            get { return _enabledParametersCount; }
            set { SetValue(ref _enabledParametersCount, value); }
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
