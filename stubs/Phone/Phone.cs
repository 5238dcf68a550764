// Stands in for the phone and the Xamarin.Forms platform: starts the app on the UI thread, shows
// pages as a platform would (Appearing/Disappearing, IsPlatformEnabled, alerts), runs the user's
// commands and waits until the app is idle. Used by Program.cs (the console) and by the tests.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using QuadaRo;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    public sealed class Phone : IDisposable
    {
        // An alert or action sheet on screen, waiting for one of its buttons.
        internal sealed class Alert
        {
            public string Title, Message;
            public List<string> Buttons = new List<string>();
            public Action<string> Choose;   // the button's text, null for "dismissed"
        }

        readonly object _eventsLock = new object();
        readonly List<string> _events = new List<string>();
        readonly List<Exception> _crashes = new List<Exception>();
        internal readonly List<Alert> Alerts = new List<Alert>();
        List<Page> _shown = new List<Page>();
        App _app;

        // Where events (toasts, device actions) and prompts are printed as they happen; null: kept only.
        public TextWriter Output { get; set; }
        // Answers to "file path?" (file and camera pickers), used before Input.
        public Queue<string> Answers { get; } = new Queue<string>();
        // The next line of the user's input, for a picker's "file path?" (console: stdin).
        public Func<string> Input { get; set; }
        // How long a command may keep the app busy before the screen is shown anyway.
        public TimeSpan BusyLimit { get; set; } = TimeSpan.FromSeconds(60);
        public bool Ended { get; private set; }
        // The screen as the app came up, before it was idle (the splash).
        public string FirstScreen { get; private set; }
        public string BaseAddress { get; private set; }

        Phone() { }

        // Starts the platform and the app against the API at baseAddress (ending in "/API/"),
        // keeping Application.Properties in statePath; version is what IScreen reports (null: the
        // API's current app version); offline starts the phone off the network.
        public static Phone Start(string baseAddress, string statePath, string version = null, TextWriter output = null, Func<string> input = null, bool offline = false)
        {
            var phone = new Phone { Output = output, Input = input, BaseAddress = baseAddress };
            phone.Boot(statePath, version ?? AskVersion(baseAddress), offline);
            return phone;
        }

        void Boot(string statePath, string version, bool offline)
        {
            _ = HttpWatch.Instance;
            UiThread.Instance.Crashed = Crash;
            GlobalVariables.BaseAddress = BaseAddress;

            // The platform (as Forms.Init does on Android) and the services the Android head registers.
            Device.PlatformServices = new PhonePlatform(Print);
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile(statePath));
            var device = new DeviceServices(version, Print);
            DependencyService.RegisterSingleton<IScreen>(device);
            DependencyService.RegisterSingleton<Itoastmessage>(device);
            DependencyService.RegisterSingleton<IEmailComposer>(device);
            DependencyService.RegisterSingleton<IPhoneCall>(device);

            // The plugins' hooks into the device.
            Plugin.Connectivity.CrossConnectivity.Connected = !offline;
            Plugin.Permissions.CrossPermissions.Refuse = false;
            Plugin.Media.CrossMedia.AskFile = () => Ask("file path?");
            Plugin.FilePicker.CrossFilePicker.AskFile = () => Ask("file path?");

            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) => Show(new Alert
            {
                Title = a.Title, Message = a.Message,
                Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList(),
                Choose = b => a.SetResult(b != null && b == a.Accept && a.Accept != null),
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) => Show(new Alert
            {
                Title = a.Title,
                Buttons = (a.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null).ToList(),
                Choose = b => a.SetResult(b ?? a.Cancel),
            }));

            UiThread.Instance.Invoke(() =>
            {
                while (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync(false);
                _app = new App();
                Application.SetCurrentApplication(_app);
                _app.SendStart();
            });
            // What the user sees first (the first page as drawn), then the app once idle.
            FirstScreen = Screen();
            Output?.Write(FirstScreen);
            Settle();
        }

        // The app's current version from the API, as the seed has it.
        static string AskVersion(string baseAddress)
        {
            try
            {
                using var client = new HttpClient { BaseAddress = new Uri(baseAddress), Timeout = TimeSpan.FromSeconds(10) };
                var body = client.GetStringAsync(GlobalAPIURL.APP_VERSION).GetAwaiter().GetResult();
                return (string)JObject.Parse(body)["Result"] ?? "1.0";
            }
            catch (Exception)
            {
                return "1.0";
            }
        }

        // ---- what the user sees and does ----

        public IReadOnlyList<string> Events { get { lock (_eventsLock) return _events.ToList(); } }
        public IEnumerable<string> Toasts => Events.Where(e => e.StartsWith("toast: ")).Select(e => e.Substring(7));
        public IReadOnlyList<Exception> Crashes { get { lock (_eventsLock) return _crashes.ToList(); } }

        // The page the user sees (under any popup or alert).
        public Page CurrentPage => UiThread.Instance.Invoke(() => Display.TopPage(_app));
        public IReadOnlyList<PopupPage> Popups => UiThread.Instance.Invoke(() => PopupNavigation.Instance.PopupStack.ToList());

        public bool Offline
        {
            get => !Plugin.Connectivity.CrossConnectivity.Connected;
            set => Plugin.Connectivity.CrossConnectivity.Connected = !value;
        }

        // Whether the user answers the system's permission requests with "deny".
        public bool RefusePermissions
        {
            get => Plugin.Permissions.CrossPermissions.Refuse;
            set => Plugin.Permissions.CrossPermissions.Refuse = value;
        }

        // The screen as text: the top alert, else the top popup, else the current page.
        public string Screen() => UiThread.Instance.Invoke(() => new Display(this, _app).Render());

        // Runs one command line (see Commands.cs), waits until the app is idle, returns the screen.
        public string Run(string command)
        {
            if (Ended)
                throw new InvalidOperationException("The app has ended.");
            if (command.Trim() == "quit")
            {
                Quit();
                return "";
            }
            string error = UiThread.Instance.Invoke(() => Commands.Execute(this, _app, command));
            if (error != null)
                Print("?? " + error);
            if (_leaving)
            {
                Print("the phone leaves the app (back on its first page)");
                Quit();
            }
            else
                Settle();
            return Ended ? "" : Screen();
        }

        // The app goes to sleep (Properties are saved) and the phone leaves it.
        public void Quit()
        {
            if (Ended)
                return;
            Ended = true;
            Task sleep = UiThread.Instance.Invoke(() => _app.SendSleepAsync());
            sleep.Wait(TimeSpan.FromSeconds(10));
            WaitQuiet(TimeSpan.FromSeconds(5));
        }

        public void Dispose()
        {
            Quit();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
        }

        // ---- the platform's part ----

        internal void Print(string line)
        {
            lock (_eventsLock)
                _events.Add(line);
            Output?.WriteLine(line);
            Output?.Flush();
        }

        // Asks the user for a line (a picker's "file path?").
        internal string Ask(string prompt)
        {
            string answer;
            lock (Answers)
                answer = Answers.Count > 0 ? Answers.Dequeue() : null;
            if (answer != null)
                Print(prompt + " " + answer);
            else
            {
                Output?.WriteLine(prompt);
                Output?.Flush();
                _asking = true;
                try { answer = Input?.Invoke(); }
                finally { _asking = false; }
                lock (_eventsLock)
                    _events.Add(prompt + " " + (answer ?? "(none)"));
            }
            return string.IsNullOrWhiteSpace(answer) ? null : answer.Trim();
        }

        volatile bool _asking;

        void Crash(Exception e)
        {
            lock (_eventsLock)
                _crashes.Add(e);
            var where = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Contains("QuadaRo.") && !l.Contains("QuadaRo.Phone")) ?? "";
            Print($"crash (a phone would close the app): {e.GetType().Name}: {e.Message} {where}".TrimEnd());
        }

        void Show(Alert alert)
        {
            Alerts.Add(alert);
        }

        internal void CloseAlert(Alert alert, string button)
        {
            Alerts.Remove(alert);
            alert.Choose(button);
        }

        // Back on the first page: the platform closes the app once the command is done.
        internal void Leave() => _leaving = true;
        bool _leaving;

        // Waits until the app is idle, then shows and hides pages as a platform does, until nothing
        // changes.
        void Settle()
        {
            var limit = Stopwatch.StartNew();
            while (true)
            {
                bool idle = WaitQuiet(BusyLimit - limit.Elapsed);
                bool changed = UiThread.Instance.Invoke(SyncPages);
                if (!idle)
                {
                    Print("(the app is still busy)");
                    return;
                }
                if (!changed)
                    return;
            }
        }

        // Idle: no queued or running UI work, no HTTP request in flight, and quiet for a moment
        // (longer while the app's async methods are still pending, e.g. awaiting an alert).
        bool WaitQuiet(TimeSpan limit)
        {
            var ui = UiThread.Instance;
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed < limit)
            {
                if (_asking)
                    clock.Restart();   // the user's answer is not the app's time
                if (!ui.Busy && HttpWatch.Instance.InFlight == 0)
                {
                    long last = Math.Max(ui.LastActivity, HttpWatch.Instance.LastChange);
                    var quiet = Stopwatch.GetElapsedTime(last);
                    var needed = TimeSpan.FromMilliseconds(ui.AsyncOperations > 0 ? 300 : 40);
                    if (quiet >= needed)
                        return true;
                }
                Thread.Sleep(5);
            }
            return false;
        }

        // The pages on screen: the main page (or top modal) and what it shows, and the popups.
        // Pages that left get Disappearing, pages that came get IsPlatformEnabled and Appearing.
        bool SyncPages()
        {
            int alerts = Alerts.Count;
            var now = new List<Page>();
            var main = _app?.MainPage;
            if (main != null)
            {
                var modal = main.Navigation.ModalStack;
                Collect(modal.Count > 0 ? modal[modal.Count - 1] : main, now);
            }
            foreach (var popup in PopupNavigation.Instance.PopupStack)
                Collect(popup, now);

            bool changed = false;
            foreach (var gone in _shown.Where(p => !now.Contains(p)).Reverse().ToList())
            {
                gone.SendDisappearing();
                changed = true;
            }
            var before = _shown;
            _shown = now;
            foreach (var page in now)
            {
                if (!page.IsPlatformEnabled)
                {
                    page.IsPlatformEnabled = true;
                    changed = true;
                }
                if (!before.Contains(page))
                {
                    page.SendAppearing();
                    changed = true;
                }
            }
            return changed || Alerts.Count != alerts;
        }

        static void Collect(Page page, List<Page> into)
        {
            if (page == null || into.Contains(page))
                return;
            into.Add(page);
            switch (page)
            {
                case NavigationPage nav:
                    Collect(nav.CurrentPage, into);
                    break;
                case FlyoutPage flyout:
                    // On Android both the menu and the detail live in the drawer layout.
                    Collect(flyout.Flyout, into);
                    Collect(flyout.Detail, into);
                    break;
                case TabbedPage tabs:
                    Collect(tabs.CurrentPage, into);
                    break;
                case CarouselPage carousel:
                    Collect(carousel.CurrentPage, into);
                    break;
            }
        }
    }
}
