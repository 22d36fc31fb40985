// Stand-in for the maker's Utils library (not available): the generic EventArgs<T> carrying one
// value.
namespace Utils
{
    using System;

    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T parameter)
        {
            Parameter = parameter;
        }

        public T Parameter { get; private set; }
    }
}
