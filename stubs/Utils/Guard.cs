// Stand-in for the maker's Utils library (not available): Guard.Argument checks that throw the
// usual argument exceptions.
namespace Utils
{
    using System;

    public static class Guard
    {
        public static ArgumentGuard Argument { get; } = new ArgumentGuard();

        public sealed class ArgumentGuard
        {
            internal ArgumentGuard()
            {
            }

            public void StringIsNotNullOrWhitespace(string value, string paramName)
            {
                if (value == null)
                    throw new ArgumentNullException(paramName);
                if (string.IsNullOrWhiteSpace(value))
                    throw new ArgumentException("Value cannot be empty or whitespace.", paramName);
            }
        }
    }
}
