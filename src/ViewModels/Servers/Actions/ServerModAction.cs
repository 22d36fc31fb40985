namespace Launcher.ViewModels.Servers.Actions
{
    /// <summary>
    /// Base of the server-mod actions. Two actions are equal when they are of the same class and
    /// have the same <see cref="Identity"/>, so that a choice survives the rebuilding of the
    /// dialog's lists.
    /// </summary>
    public abstract class ServerModAction : IServerModAction
    {
        /// <summary>
        /// What tells two actions of one class apart; null when all actions of the class are alike.
        /// </summary>
        protected virtual object Identity
        {
            get { return null; }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null || obj.GetType() != GetType()) return false;
            return Equals(Identity, ((ServerModAction) obj).Identity);
        }

        public override int GetHashCode()
        {
            var identity = Identity;
            return GetType().GetHashCode() ^ (identity == null ? 0 : identity.GetHashCode());
        }
    }
}
