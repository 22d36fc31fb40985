// Stand-in for the maker's Utils library (not available): Mon.EvaluateIgnoreDefault, which
// evaluates a function and falls back to a given value when the function yields nothing.
namespace Utils.Fun
{
    using System;
    using System.Collections.Generic;

    public static class Mon
    {
        /// <summary>
        /// Returns what <paramref name="evaluate"/> gives, or <paramref name="fallback"/> when that
        /// is the type's default (null for references).
        /// </summary>
        public static T EvaluateIgnoreDefault<T>(Func<T> evaluate, T fallback)
        {
            var value = evaluate();
            return EqualityComparer<T>.Default.Equals(value, default(T)) ? fallback : value;
        }
    }
}
