namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// A mod that has to be downloaded by hand from the page offered next to this notice.
    /// </summary>
    public class EasyActionRequired : ServerModAction
    {
        public EasyActionRequired(string modName)
        {
            ModName = modName;
        }

        public string ModName { get; private set; }

        protected override object Identity
        {
            get { return ModName; }
        }
    }
}
