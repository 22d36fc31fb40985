using System;
using System.Collections.Generic;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// As <see cref="DropDownParameterDefinition"/>, but a value that is not in the list may be
    /// typed in as well.
    /// </summary>
    public class ComboParameterDefinition : DropDownParameterDefinition
    {
        public ComboParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter, Func<IDictionary<string, string>> valuesProvider)
            : base(group, isEnabledValueAdapter, valueAdapter, valuesProvider)
        {
        }
    }
}
