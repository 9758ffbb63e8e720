// Plain stand-in for Firebase Cloud Messaging (Firebase.Messaging): no push service is reached. Subscribed topics
// are recorded; a token or a message arrives only when a test raises one through the test hooks below.
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public sealed class FirebaseNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }

    /// <summary>
    /// Only From and Notification are carried here; the library's FirebaseMessage also has Data,
    /// MessageId and other fields.
    /// </summary>
    public sealed class FirebaseMessage
    {
        public string From { get; set; }
        public FirebaseNotification Notification { get; set; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
        public FirebaseMessage Message { get; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public static class FirebaseMessaging
    {
        static readonly List<string> topics = new List<string>();

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>The topics subscribed to, each once, in the order of their first subscription.</summary>
        public static IReadOnlyList<string> Topics => topics;

        public static void Subscribe(string topic)
        {
            if (!topics.Contains(topic)) topics.Add(topic);
        }

        /// <summary>Test hook: delivers a push message to the MessageReceived handlers, as the service would.</summary>
        public static void RaiseMessage(FirebaseMessage message) => MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message));

        /// <summary>Test hook: hands the handlers a registration token, as the service would.</summary>
        public static void RaiseToken(string token) => TokenReceived?.Invoke(null, new TokenReceivedEventArgs(token));

        /// <summary>Test hook: forgets the topics and every handler (a fresh start of the app).</summary>
        public static void Reset()
        {
            topics.Clear();
            TokenReceived = null;
            MessageReceived = null;
        }
    }
}
