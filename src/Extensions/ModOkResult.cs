/*
 * Successful integrity check result. All instances compare equal and share one constant hash, so
 * any two ModOkResult values are interchangeable in sets and comparisons.
 */
namespace Launcher.Extensions
{
    internal class ModOkResult : IModIntegrityCheckerResult
    {
        protected bool Equals(ModOkResult other)
        {
            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((ModOkResult) obj);
        }

        public override int GetHashCode()
        {
            return 4;
        }
    }
}
