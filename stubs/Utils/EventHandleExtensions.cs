// Stand-in for the maker's Utils library (not available): Raise helpers that invoke an event
// handler only when it has subscribers.
namespace Utils
{
    using System;

    public static class EventHandleExtensions
    {
        public static void Raise(this EventHandler handler, object sender)
        {
            Raise(handler, sender, EventArgs.Empty);
        }

        public static void Raise(this EventHandler handler, object sender, EventArgs e)
        {
            var h = handler;
            if (h != null)
                h(sender, e);
        }

        public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
        {
            var h = handler;
            if (h != null)
                h(sender, e);
        }
    }
}
