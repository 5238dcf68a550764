// Stand-in for Plugin.FirebasePushNotification and Plugin.FirebaseAnalytics: no push service and
// no analytics here. The push service hands the app one fixed token from the start (as a phone's
// push service does once registered) and never refreshes it; registration and topics do nothing;
// analytics calls are dropped.
using System;

namespace Plugin.FirebasePushNotification.Abstractions
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token) { Token = token; }

        public string Token { get; }
    }

    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);

    public interface IFirebasePushNotification
    {
        string Token { get; }
        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        void RegisterForPushNotifications();
        void Subscribe(string topic);
    }
}

namespace Plugin.FirebasePushNotification
{
    using Plugin.FirebasePushNotification.Abstractions;

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new NoPush();

        private sealed class NoPush : IFirebasePushNotification
        {
            // This phone's registration token with the push service (fixed: there is one phone).
            public string Token => "phone-push-token-5f1c0a9e7b3d4e21";

            public event FirebasePushNotificationTokenEventHandler OnTokenRefresh { add { } remove { } }

            public void RegisterForPushNotifications() { }

            public void Subscribe(string topic) { }
        }
    }
}

namespace Plugin.FirebaseAnalytics
{
    public static class EventName
    {
        public const string Login = "login";
    }

    public static class ParameterName
    {
        public const string ItemId = "item_id";
    }

    public class Parameter
    {
        public Parameter(string name, long value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }

    public interface IFirebaseAnalytics
    {
        void SetCurrentScreen(string screenName, string screenClass);
        void LogEvent(string eventName, params Parameter[] parameters);
        void SetUserId(string userId);
    }

    public static class CrossFirebaseAnalytics
    {
        public static IFirebaseAnalytics Current { get; } = new NoAnalytics();

        private sealed class NoAnalytics : IFirebaseAnalytics
        {
            public void SetCurrentScreen(string screenName, string screenClass) { }
            public void LogEvent(string eventName, params Parameter[] parameters) { }
            public void SetUserId(string userId) { }
        }
    }
}
