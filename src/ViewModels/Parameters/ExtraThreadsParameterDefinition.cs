namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// The extra-threads switch: its value is a sum of flags for file operations (1), texture
    /// loading (2) and geometry loading (4), so 0 to 7.
    /// </summary>
    public class ExtraThreadsParameterDefinition : IntegerValueParameterDefinition
    {
        public ExtraThreadsParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<int> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
            Minimum = 0;
            Maximum = 7;
            Increment = 1;
        }
    }
}
