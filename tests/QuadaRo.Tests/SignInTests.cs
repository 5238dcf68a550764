// Sign in (Login), through the phone as a user would.
using System.Linq;
using Xunit;

namespace QuadaRo.Tests
{
    /// <summary>
    /// Every test starts its own phone with a new state file, so toasts, popups and the current
    /// page never carry over from another test.
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public void SeededEmployeeSignsInAndReachesTheDashboard()
        {
            var user = TestPhone.Employee;
            using var phone = TestPhone.Start();
            // A new state file holds no earlier sign-in, so the app opens on Login.
            Assert.IsType<Login>(phone.CurrentPage);

            phone.Run("type txtUserName " + user.LoginName);
            phone.Run("type txtpassword " + user.Password);
            // The tap returns the screen as rendered afterwards, so the test checks both the page
            // type and the visible text.
            string screen = phone.Run("tap Login");

            Assert.IsType<UsersDetail>(phone.CurrentPage);
            Assert.Contains("UsersDetail", screen);
        }

        [Fact]
        public void WrongPasswordShowsInvalidCredential()
        {
            var user = TestPhone.Employee;
            using var phone = TestPhone.Start();

            phone.Run("type txtUserName " + user.LoginName);
            // Adding "x" keeps the login name valid but makes the password differ from the seeded
            // one.
            phone.Run("type txtpassword " + user.Password + "x");
            phone.Run("tap Login");

            Assert.Contains("Please Enter valid credential", phone.Toasts);
            Assert.IsType<Login>(phone.CurrentPage);
            // The refusal shows only as a toast, never as a popup.
            Assert.Empty(phone.Popups);
        }

        [Fact]
        public void EmptyFieldsAskForThem()
        {
            var user = TestPhone.Employee;
            using var phone = TestPhone.Start();

            phone.Run("tap Login");
            // Comparing the whole list shows exactly one toast: with both fields empty, only the
            // user name is asked for.
            Assert.Equal(new[] { "Please enter UserName" }, phone.Toasts);

            phone.Run("type txtUserName " + user.LoginName);
            phone.Run("tap Login");

            // Toasts keeps every earlier message, so Last() picks the one raised by this second
            // tap.
            Assert.Equal("Please enter password", phone.Toasts.Last());
            Assert.IsType<Login>(phone.CurrentPage);
        }

        [Fact]
        public void AUserTypeNotOnPhonesIsRefusedWithItsText()
        {
            QuadaRo.Server.Data.User admin;
            // The store is shared with the running server, so it is read under its Sync lock.
            lock (TestPhone.ServerStore.Sync)
                admin = TestPhone.ServerStore.Users.First(u => u.UserTypeID != 2 && u.UserTypeID != 3 && u.UserTypeID != 5);
            using var phone = TestPhone.Start();

            phone.Run("type txtUserName " + admin.LoginName);
            phone.Run("type txtpassword " + admin.Password);
            string screen = phone.Run("tap Login");

            Assert.Contains("Sorry ! Access not granted.", phone.Toasts);
            // The toast carries only the short text, while the full message appears on screen as
            // an info_sms line.
            Assert.Contains("[info_sms] \"Sorry ! Access not granted in mobile version, kindly access the MIDALOR Web.Thanks!\"", screen);
            Assert.IsType<Login>(phone.CurrentPage);
            Assert.Empty(phone.Popups);
        }

        [Fact]
        public void OfflineSignInAsksForTheNetwork()
        {
            var user = TestPhone.Employee;
            using var phone = TestPhone.Start();
            phone.Run("type txtUserName " + user.LoginName);
            phone.Run("type txtpassword " + user.Password);
            // The network goes offline only after both fields are filled, so only the tap runs
            // into it.
            phone.Run("offline on");

            phone.Run("tap Login");

            Assert.Equal(new[] { "Please check internet connection." }, phone.Toasts);
            Assert.IsType<Login>(phone.CurrentPage);
        }
    }
}
