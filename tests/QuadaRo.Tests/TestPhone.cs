// Starts the API stand-in on a free loopback port (once for the test run) and the app on the
// phone stand-in, as `dotnet run --project stubs/Phone` does, each test with its own empty state;
// and the steps and screen readings the test files share.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using PhoneStandIn;
using QuadaRo.Server;
using QuadaRo.Server.Data;
using QuadaRo.viewModel;
using Xunit;

// Xamarin.Forms' state (Application.Current, DependencyService, the UI thread) is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadaRo.Tests
{
    internal static class TestPhone
    {
        static readonly Lazy<string> Api = new Lazy<string>(() =>
        {
            var server = StubServer.Start("http://127.0.0.1:0");
            return server.Urls.First().TrimEnd('/') + "/API/";
        });

        // A phone with its own state file (Application.Properties), new unless given.
        public static Phone Start(string state = null) =>
            Phone.Start(Api.Value, state ?? Path.Combine(Path.GetTempPath(), "quadaro-test-" + Guid.NewGuid().ToString("N") + ".json"));

        // The server's store, the server started first.
        public static Store ServerStore { get { _ = Api.Value; return StubServer.Store; } }

        // A seeded employee (UserTypeID 5, not head office).
        public static User Employee => ServerStore.Users.First(u => u.UserTypeID == 5 && u.RoleID != 22);

        // Runs a command and fails on the phone's "??" (nothing to type into, tap, pick).
        public static string Do(Phone phone, string command)
        {
            int before = phone.Events.Count;
            string screen = phone.Run(command);
            var errors = phone.Events.Skip(before).Where(e => e.StartsWith("??")).ToList();
            Assert.True(errors.Count == 0, command + ": " + string.Join("; ", errors));
            return screen;
        }

        // Signs in on a new phone (with its own state unless given): the dashboard shows, with no
        // popup (the phone has the current version) and nothing crashed.
        public static Phone SignIn(string login, string password, string state = null)
        {
            var phone = Start(state);
            Do(phone, "type txtUserName " + login);
            Do(phone, "type txtpassword " + password);
            Do(phone, "tap Login");
            Assert.IsType<UsersDetail>(phone.CurrentPage);
            Assert.Empty(phone.Popups);
            Assert.Empty(phone.Crashes);
            return phone;
        }

        public static Phone SignIn(User user, string state = null) => SignIn(user.LoginName, user.Password, state);

        // Signs in and opens Prime CRM from the side menu.
        public static Phone SignInToPrimeCrm(User user)
        {
            var phone = SignIn(user);
            Do(phone, "menu");
            Do(phone, "tap Prime CRM");
            return phone;
        }

        // Taps BUTTON before each step: the toast names the step's field, then the step's command fills it.
        public static void AsksInOrder(Phone phone, string button, (string command, string toast)[] steps)
        {
            foreach (var (command, toast) in steps)
            {
                Do(phone, "tap " + button);
                Assert.Equal(toast, phone.Toasts.Last());
                Do(phone, command);
            }
        }

        // The list rows of a screen ("  3. label ... · button ..."), one line each.
        public static string[] Rows(string screen) => screen.Split('\n').Where(l => Regex.IsMatch(l, @"^\s+\d+\.")).ToArray();

        // The line of the first list row that shows TEXT (a view's whole text).
        public static string RowText(string screen, string text)
        {
            string row = Rows(screen).FirstOrDefault(l => l.Contains("\"" + text + "\""));
            Assert.True(row != null, "\"" + text + "\" is not listed:\n" + screen);
            return row;
        }

        // The number of the first list row that shows TEXT, as `tap NAME@ROW` takes it.
        public static int RowOf(string screen, string text) => int.Parse(Regex.Match(RowText(screen, text), @"\d+").Value);

        // Runs COMMAND with the API out of reach (a loopback port nothing listens on), as when the network fails.
        public static string Unreachable(Phone phone, string command)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string api = GlobalVariables.BaseAddress;
            GlobalVariables.BaseAddress = $"http://127.0.0.1:{port}/API/";
            try { return phone.Run(command); }
            finally { GlobalVariables.BaseAddress = api; }
        }

        public const string WentWrong = "Something went wrong. Please try after some time.";

        public static string Day(int days) => DateTime.Today.AddDays(days).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

        // The text with a short random suffix, for records a test creates.
        public static string Unique(string text) => text + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
    }
}
