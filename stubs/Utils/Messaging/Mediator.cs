// Stand-in for the maker's Utils library (not available): IMediator and Mediator, an in-process
// message bus: handlers are registered per message type (or per name) and receive the messages
// published for it.
namespace Utils.Messaging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public interface IMediator
    {
        /// <summary>Adds a handler for messages of type T (or derived types), owned by the recipient.</summary>
        void Register<T>(object recipient, Action<T> handler);

        /// <summary>Removes a handler added with <see cref="Register{T}"/>.</summary>
        void Unregister<T>(object recipient, Action<T> handler);

        /// <summary>Delivers the message to the handlers of its type and to name subscribers of its type name.</summary>
        void Publish(object message);

        /// <summary>Delivers the message as the given type (handlers of that type or its base types).</summary>
        void Send(Type messageType, object message);

        /// <summary>Subscribes to messages by name (the message type's Name or FullName); dispose to stop.</summary>
        IDisposable Subscribe(string name, Action<object> handler);

        /// <summary>
        /// Delivers the request to the subscribers of the name on the thread pool and completes
        /// once they ran. Name subscribers return nothing, so the result is default(TResponse).
        /// </summary>
        Task<TResponse> RequestAsync<TRequest, TResponse>(TRequest request, string name);
    }

    public class Mediator : IMediator
    {
        private readonly object _sync = new object();
        private readonly List<Registration> _registrations = new List<Registration>();
        private readonly List<NameSubscription> _subscriptions = new List<NameSubscription>();

        public void Register<T>(object recipient, Action<T> handler)
        {
            if (handler == null)
                throw new ArgumentNullException(nameof(handler));
            lock (_sync)
                _registrations.Add(new Registration(typeof(T), recipient, handler, m => handler((T)m)));
        }

        public void Unregister<T>(object recipient, Action<T> handler)
        {
            lock (_sync)
                _registrations.RemoveAll(r => r.MessageType == typeof(T) && ReferenceEquals(r.Recipient, recipient)
                                              && Equals(r.Handler, handler));
        }

        public void Publish(object message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            Send(message.GetType(), message);
        }

        public void Send(Type messageType, object message)
        {
            if (messageType == null)
                throw new ArgumentNullException(nameof(messageType));
            List<Action<object>> handlers;
            lock (_sync)
            {
                handlers = _registrations.Where(r => r.MessageType.IsAssignableFrom(messageType))
                    .Select(r => r.Invoke)
                    .Concat(_subscriptions.Where(s => s.Name == messageType.Name || s.Name == messageType.FullName)
                        .Select(s => s.Handler))
                    .ToList();
            }
            // Handlers run outside the lock so they may register or publish themselves.
            foreach (var handler in handlers)
                handler(message);
        }

        public IDisposable Subscribe(string name, Action<object> handler)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            var subscription = new NameSubscription(this, name, handler);
            lock (_sync)
                _subscriptions.Add(subscription);
            return subscription;
        }

        public Task<TResponse> RequestAsync<TRequest, TResponse>(TRequest request, string name)
        {
            List<NameSubscription> subscribers;
            lock (_sync)
                subscribers = _subscriptions.Where(s => s.Name == name).ToList();
            return Task.Run(() =>
            {
                foreach (var subscriber in subscribers)
                    subscriber.Handler(request);
                return default(TResponse);
            });
        }

        private void Remove(NameSubscription subscription)
        {
            lock (_sync)
                _subscriptions.Remove(subscription);
        }

        private sealed class Registration
        {
            public Registration(Type messageType, object recipient, Delegate handler, Action<object> invoke)
            {
                MessageType = messageType;
                Recipient = recipient;
                Handler = handler;
                Invoke = invoke;
            }

            public Type MessageType { get; }
            public object Recipient { get; }
            public Delegate Handler { get; }
            public Action<object> Invoke { get; }
        }

        private sealed class NameSubscription : IDisposable
        {
            private readonly Mediator _owner;

            public NameSubscription(Mediator owner, string name, Action<object> handler)
            {
                _owner = owner;
                Name = name;
                Handler = handler;
            }

            public string Name { get; }
            public Action<object> Handler { get; }

            public void Dispose()
            {
                _owner.Remove(this);
            }
        }
    }
}
