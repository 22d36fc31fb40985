namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// A mod nothing was found for; the player has to find it.
    /// </summary>
    public class ActionRequired : ServerModAction
    {
        public ActionRequired(string modName)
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
