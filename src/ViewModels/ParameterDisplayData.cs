/*
 * Plain data holders for command-line style parameters: one carries the texts shown for a
 * parameter, the other the list of favourite parameters saved as a data contract.
 */
namespace Launcher.ViewModels
{
    public class ParameterDisplayData
    {
        public string DisplayText { get; set; }

        public string Example { get; set; }

        public string Description { get; set; }

        public string Note { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute]
    public class ParameterSettingsData
    {
        [System.Runtime.Serialization.DataMemberAttribute(Name="favorites")]
        public System.Collections.Generic.List<string> FavoriteParameters { get; set; }

        public ParameterSettingsData()
        {
            // An instance built in code starts with an empty list. DataContractSerializer skips
            // constructors, so a deserialized instance gets its list only from the favorites
            // member.
            FavoriteParameters = new System.Collections.Generic.List<string>();
        }
    }
}
