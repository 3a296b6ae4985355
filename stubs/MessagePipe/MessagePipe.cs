// Stand-in for the MessagePipe package (not available here): in-memory publish/subscribe registered through VContainer.
using System;
using System.Collections.Generic;
using VContainer;

namespace MessagePipe
{
    public interface IPublisher<T>
    {
        void Publish(T message);
    }

    public interface ISubscriber<T>
    {
        IDisposable Subscribe(Action<T> handler);
    }

    // One broker per message type and container: what is published reaches every handler subscribed at that moment.
    public class MessageBroker<T> : IPublisher<T>, ISubscriber<T>
    {
        readonly List<Action<T>> _handlers = new List<Action<T>>();

        public void Publish(T message)
        {
            foreach (var handler in _handlers.ToArray()) handler(message);
        }

        public IDisposable Subscribe(Action<T> handler)
        {
            _handlers.Add(handler);
            return new Subscription(() => _handlers.Remove(handler));
        }

        sealed class Subscription : IDisposable
        {
            Action _remove;

            public Subscription(Action remove) => _remove = remove;

            public void Dispose()
            {
                _remove?.Invoke();
                _remove = null;
            }
        }
    }

    public class MessagePipeOptions
    {
    }

    public static class ContainerBuilderExtensions
    {
        public static MessagePipeOptions RegisterMessagePipe(this IContainerBuilder builder, Action<MessagePipeOptions> configure = null)
        {
            var options = new MessagePipeOptions();
            // MessagePipeOptions holds no settings in this stub, so configure changes nothing and
            // every broker is a single instance. In MessagePipe, the options set such things as
            // the brokers' instance lifetime.
            configure?.Invoke(options);
            builder.RegisterInstance(options);
            return options;
        }

        public static IContainerBuilder RegisterMessageBroker<T>(this IContainerBuilder builder, MessagePipeOptions options)
        {
            builder.RegisterInstance(new MessageBroker<T>()).As<IPublisher<T>>().As<ISubscriber<T>>();
            return builder;
        }
    }
}
