// Starts the API stand-in on a free loopback port (once for the test run) and the app on the
// phone stand-in, as `dotnet run --project stubs/Phone` does, each test with its own empty state.
using System;
using System.IO;
using System.Linq;
using PhoneStandIn;
using QuadaRo.Server;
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

        // A seeded employee (UserTypeID 5, not head office).
        public static QuadaRo.Server.Data.User Employee
        {
            get
            {
                _ = Api.Value;
                return StubServer.Store.Users.First(u => u.UserTypeID == 5 && u.RoleID != 22);
            }
        }
    }
}
