using System;
using System.Collections.Generic;
using System.Linq;

namespace FrameworkExtensions.MVVMCore.Messaging
{
    /// <summary>
    /// Passes messages from senders to registered handlers by message type and token. A message
    /// sent with a token reaches only handlers registered with an equal token; one sent without a
    /// token reaches only handlers registered without one. Handlers stay registered for the
    /// lifetime of the messenger.
    /// </summary>
    public class Messenger
    {
        private readonly List<Registration> _registrations = new List<Registration>();

        /// <summary>
        /// The shared messenger.
        /// </summary>
        public static Messenger Default { get; } = new Messenger();

        #region Register

        /// <summary>
        /// Registers <paramref name="action"/> for messages of type TMessage sent without a token;
        /// <paramref name="recipient"/> is the registering object.
        /// </summary>
        public void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            Register(recipient, null, action);
        }

        /// <summary>
        /// Registers <paramref name="action"/> for messages of type TMessage sent with
        /// <paramref name="token"/>; <paramref name="recipient"/> is the registering object.
        /// </summary>
        public void Register<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            lock (_registrations)
            {
                _registrations.Add(new Registration(typeof(TMessage), token, action));
            }
        }

        #endregion

        #region Send

        /// <summary>
        /// Sends the message to the handlers registered for its type without a token.
        /// </summary>
        public void Send<TMessage>(TMessage message)
        {
            Send(message, null);
        }

        /// <summary>
        /// Sends the message to the handlers registered for its type with an equal token.
        /// </summary>
        public void Send<TMessage>(TMessage message, object token)
        {
            List<Registration> targets;
            lock (_registrations)
            {
                targets = _registrations.Where(r => r.MessageType == typeof(TMessage) && Equals(r.Token, token)).ToList();
            }

            foreach (var registration in targets)
            {
                ((Action<TMessage>)registration.Action)(message);
            }
        }

        #endregion

        private class Registration
        {
            public Registration(Type messageType, object token, Delegate action)
            {
                MessageType = messageType;
                Token = token;
                Action = action;
            }

            public Type MessageType { get; }
            public object Token { get; }
            public Delegate Action { get; }
        }
    }
}
