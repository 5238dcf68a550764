// Start-up: a second start signs in again from the splash with what the first one kept.
using System;
using System.IO;
using Xunit;

namespace QuadaRo.Tests
{
    public class StartUpTests
    {
        [Fact]
        public void SecondStartGoesFromTheSplashToTheDashboard()
        {
            var user = TestPhone.Employee;
            // Both phones get this one path, so the second start reads what the first one saved.
            string state = Path.Combine(Path.GetTempPath(), "quadaro-test-" + Guid.NewGuid().ToString("N") + ".json");
            using (var first = TestPhone.Start(state))
            {
                Assert.IsType<Login>(first.CurrentPage);
                first.Run("type txtUserName " + user.LoginName);
                first.Run("type txtpassword " + user.Password);
                first.Run("tap Login");
                // The first phone quits and is disposed before the second starts on the same file.
                first.Run("quit");
            }

            using var second = TestPhone.Start(state);
            // The second start shows the splash first and then the dashboard, with no credentials
            // typed.
            Assert.Contains("SplashScreen", second.FirstScreen);
            Assert.IsType<UsersDetail>(second.CurrentPage);
        }
    }
}
