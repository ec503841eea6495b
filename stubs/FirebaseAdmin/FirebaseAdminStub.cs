// Stand-in for the FirebaseAdmin package (Firebase Cloud Messaging cannot be reached here), built in its
// place with -p:Stubs=true. Only the members the web API calls: a send is not delivered; it is written to
// the console as JSON and answered with a message name of this stand-in's own.
using System.Text.Json;
using Google.Apis.Auth.OAuth2;

namespace FirebaseAdmin
{
    public sealed class AppOptions
    {
        public GoogleCredential? Credential { get; set; }
    }

    public sealed class FirebaseApp
    {
        public static FirebaseApp? DefaultInstance { get; private set; }

        public static FirebaseApp Create(AppOptions options)
        {
            if (DefaultInstance != null) throw new ArgumentException("The default FirebaseApp already exists.");
            return DefaultInstance = new FirebaseApp();
        }
    }
}

namespace FirebaseAdmin.Messaging
{
    public enum NotificationPriority { MIN, LOW, DEFAULT, HIGH, MAX }

    public sealed class Notification
    {
        public string? Title { get; set; }
        public string? Body { get; set; }
    }

    public sealed class AndroidNotification
    {
        public string? Sound { get; set; }
        public NotificationPriority? Priority { get; set; }
    }

    public sealed class AndroidConfig
    {
        public AndroidNotification? Notification { get; set; }
        public IReadOnlyDictionary<string, string>? Data { get; set; }
    }

    public sealed class Aps
    {
        public string? Sound { get; set; }
    }

    public sealed class ApnsConfig
    {
        public Aps? Aps { get; set; }
    }

    public sealed class Message
    {
        public string? Token { get; set; }
        public IReadOnlyDictionary<string, string>? Data { get; set; }
        public Notification? Notification { get; set; }
        public AndroidConfig? Android { get; set; }
        public ApnsConfig? Apns { get; set; }
    }

    public sealed class FirebaseMessaging
    {
        private static FirebaseMessaging? _default;

        public static FirebaseMessaging? DefaultInstance =>
            FirebaseApp.DefaultInstance == null ? null : _default ??= new FirebaseMessaging();

        public Task<string> SendAsync(Message message)
        {
            if (string.IsNullOrEmpty(message.Token)) throw new ArgumentException("Message must have a token.");
            var name = $"projects/standin/messages/{Guid.NewGuid():N}";
            Console.WriteLine("FirebaseAdmin stand-in: " + name + " " + JsonSerializer.Serialize(message));
            return Task.FromResult(name);
        }
    }
}
