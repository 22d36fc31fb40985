// Stand-in for the maker's Utils library (not available): IsNotNull, a null test written as an
// extension call.
namespace Utils
{
    public static class ObjectNullExtensions
    {
        public static bool IsNotNull(this object value)
        {
            return value != null;
        }
    }
}
