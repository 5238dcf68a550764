// J2 sign in (Login), through the phone as a user would.
using Xunit;

namespace QuadaRo.Tests
{
    public class SignInTests
    {
        [Fact]
        public void SeededEmployeeSignsInAndReachesTheDashboard()
        {
            var user = TestPhone.Employee;
            using var phone = TestPhone.Start();
            Assert.IsType<Login>(phone.CurrentPage);

            phone.Run("type txtUserName " + user.LoginName);
            phone.Run("type txtpassword " + user.Password);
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
            phone.Run("type txtpassword " + user.Password + "x");
            phone.Run("tap Login");

            Assert.Contains("Please Enter valid credential", phone.Toasts);
            Assert.IsType<Login>(phone.CurrentPage);
            Assert.Empty(phone.Popups);
        }

        [Fact]
        public void EmptyPasswordAsksForIt()
        {
            var user = TestPhone.Employee;
            using var phone = TestPhone.Start();

            phone.Run("type txtUserName " + user.LoginName);
            phone.Run("tap Login");

            Assert.Contains("Please enter password", phone.Toasts);
            Assert.IsType<Login>(phone.CurrentPage);
        }
    }
}
