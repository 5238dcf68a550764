// Stands in for the phone and the Xamarin.Forms platform (Android): the UI thread with its queue,
// Device.PlatformServices, the HTTP watch that tells when the app is idle, Application.Properties
// kept in a file, and the device services the app's platform heads would register.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using QuadaRo;
using QuadaRo.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    // The phone's UI thread: one thread running a queue; all app code and its continuations run on
    // it, as on a phone. It counts queued and running work and the app's pending async void methods.
    internal sealed class UiThread : SynchronizationContext
    {
        public static readonly UiThread Instance = new UiThread();

        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread _thread;
        int _running;
        int _asyncOperations;
        long _lastActivity = Stopwatch.GetTimestamp();

        // Told of an exception that escaped the app's code (on a phone the app would close).
        public Action<Exception> Crashed;

        UiThread()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "UI thread" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;
        public int AsyncOperations => Volatile.Read(ref _asyncOperations);
        public bool Busy => _queue.Count > 0 || Volatile.Read(ref _running) > 0;
        public long LastActivity => Interlocked.Read(ref _lastActivity);

        void Touch() => Interlocked.Exchange(ref _lastActivity, Stopwatch.GetTimestamp());

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in _queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref _running);
                try { callback(state); }
                catch (Exception e) { Crashed?.Invoke(e); }
                finally { Touch(); Interlocked.Decrement(ref _running); }
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Touch();
            _queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) { d(state); return; }
            Exception error = null;
            using var done = new ManualResetEventSlim();
            Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            done.Wait();
            // Unlike the base SynchronizationContext.Send, which lets the callback's exception
            // reach the caller, this stub hands it to Crashed and returns normally, so Invoke<T>
            // then returns default(T).
            if (error != null) Crashed?.Invoke(error);
        }

        public override void OperationStarted() { Interlocked.Increment(ref _asyncOperations); Touch(); }
        public override void OperationCompleted() { Interlocked.Decrement(ref _asyncOperations); Touch(); }
        public override SynchronizationContext CreateCopy() => this;

        // Runs the action on the UI thread and waits for it (exceptions go to Crashed).
        public void Invoke(Action action) => Send(_ => action(), null);

        public T Invoke<T>(Func<T> func)
        {
            T result = default;
            Send(_ => result = func(), null);
            return result;
        }
    }

    // Counts the HTTP requests in flight in this process (the runtime's System.Net.Http events: a
    // request stops once its answer has been read), so that the phone knows when the app waits
    // for nothing but the user.
    internal sealed class HttpWatch : EventListener
    {
        public static readonly HttpWatch Instance = new HttpWatch();
        int _inFlight;
        long _lastChange = Stopwatch.GetTimestamp();

        public int InFlight => Math.Max(0, Volatile.Read(ref _inFlight));
        public long LastChange => Interlocked.Read(ref _lastChange);

        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http")
                EnableEvents(source, EventLevel.Informational);
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            if (e.EventName == "RequestStart") Interlocked.Increment(ref _inFlight);
            else if (e.EventName == "RequestStop") Interlocked.Decrement(ref _inFlight);
            else return;
            Interlocked.Exchange(ref _lastChange, Stopwatch.GetTimestamp());
        }
    }

    // Device.PlatformServices: what Xamarin.Forms asks of the platform.
    internal sealed class PhonePlatform : IPlatformServices
    {
        readonly Action<string> _print;

        public PhonePlatform(Action<string> print) { _print = print; }

        public bool IsInvokeRequired => !UiThread.Instance.IsCurrent;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// The theme is fixed at Light here, whereas a real platform reports the device's current
        /// system setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => UiThread.Instance.Post(_ => action(), null);
        public Ticker CreateTicker() => new PhoneTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return string.Concat(hash.Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 14;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        // Images are not drawn: nothing is fetched from outside.
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());

        public IIsolatedStorageFile GetUserStoreForApplication() => new PhoneStorage();

        /// <summary>
        /// Opening a URI only records an event line here; the Android platform hands the URI to the
        /// system to open.
        /// </summary>
        public void OpenUriAction(Uri uri) => _print("open: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => UiThread.Instance.Post(__ =>
            {
                if (!callback())
                    timer.Dispose();
                else
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => _print("the app asked to quit");

        /// <summary>
        /// Every view measures as zero by zero in this stub, whereas a real platform measures the
        /// native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
    }

    // Animation clock: ticks on the UI thread every 16 ms while an animation runs.
    internal sealed class PhoneTicker : Ticker
    {
        Timer _timer;

        protected override void EnableTimer()
        {
            _timer = new Timer(_ => UiThread.Instance.Post(__ => SendSignals(), null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    internal sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(392.7, 698.2);
        public override double ScalingFactor => 2.75;
    }

    // The app's own storage (image cache and the like), in a temp folder.
    internal sealed class PhoneStorage : IIsolatedStorageFile
    {
        /// <summary>
        /// Every run shares one folder under the system temp path, so cached files outlive a run,
        /// unlike a device, where the app's storage is private to it.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "quadaro-phone-storage");

        static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    internal sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // Application.Properties kept in a file, as the phone keeps them between starts (saved when
    // the app goes to sleep). Values keep their type (the app stores ints and strings).
    internal sealed class PropertiesFile : IDeserializer
    {
        readonly string _path;

        public PropertiesFile(string path) { _path = path; }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(_path))
            {
                var stored = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(_path));
                foreach (var pair in stored)
                    properties[pair.Key] = FromText(pair.Value[0], pair.Value[1]);
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            var stored = properties.ToDictionary(p => p.Key, p => new[] { p.Value?.GetType().Name ?? "null", Convert.ToString(p.Value, CultureInfo.InvariantCulture) });
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            File.WriteAllText(_path, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
            return Task.CompletedTask;
        }

        static object FromText(string type, string text)
        {
            var c = CultureInfo.InvariantCulture;
            switch (type)
            {
                case "null": return null;
                case nameof(Int32): return int.Parse(text, c);
                case nameof(Int64): return long.Parse(text, c);
                case nameof(Boolean): return bool.Parse(text);
                case nameof(Double): return double.Parse(text, c);
                case nameof(DateTime): return DateTime.Parse(text, c);
                default: return text;
            }
        }
    }

    // The device services the app's Android head registers with DependencyService.
    internal sealed class DeviceServices : IScreen, Itoastmessage, IEmailComposer, IPhoneCall
    {
        readonly Action<string> _print;

        public DeviceServices(string version, Action<string> print) { Version = version; _print = print; }

        public string Version { get; }

        public void ShortAlert(string message) => _print("toast: " + message);
        public void LongAlert(string message) => _print("toast: " + message);

        public void SendEmail(string toAddress, string subject, string body) =>
            _print($"e-mail app opens: to {toAddress}, subject \"{subject}\", body \"{body}\"");

        public void MakeQuickCall(string PhoneNumber) => _print("phone dials: " + PhoneNumber);
        public void MakeQuickCall(object p) => _print("phone dials: " + p);
    }
}
