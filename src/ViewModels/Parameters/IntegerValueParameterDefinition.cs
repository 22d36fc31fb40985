namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A switch with a number chosen between <see cref="Minimum"/> and <see cref="Maximum"/> in
    /// steps of <see cref="Increment"/>.
    /// </summary>
    public class IntegerValueParameterDefinition : ValueParameterDefinition<int>
    {
        public IntegerValueParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<int> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public int Increment { get; set; }
    }
}
