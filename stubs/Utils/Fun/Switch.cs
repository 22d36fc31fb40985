// Stand-in for the maker's Utils library (not available): Switch, a fluent type switch
// (Switch.Create(x).Case<T>(action, stop)...).
namespace Utils.Fun
{
    using System;

    public static class Switch
    {
        public static Switch<TSource> Create<TSource>(TSource value)
        {
            return new Switch<TSource>(value);
        }
    }

    public sealed class Switch<TSource>
    {
        private readonly TSource _value;
        private bool _done;

        internal Switch(TSource value)
        {
            _value = value;
        }

        /// <summary>
        /// Runs the action when the value is a T and no earlier case stopped the switch;
        /// <paramref name="stop"/> decides whether later cases are skipped after it ran.
        /// </summary>
        public Switch<TSource> Case<T>(Action<T> action, bool stop)
        {
            if (!_done && _value is T matched)
            {
                action(matched);
                _done = stop;
            }
            return this;
        }
    }
}
