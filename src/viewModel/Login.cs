/*
 * Declares the shapes used around sign-in, notifications and password recovery. SendLoginData
 * holds credentials and device details, and LoginResult pairs Status, Message and AuthToken with a
 * UserLogin profile. NotificationObject keeps NewerNotification items in Result and
 * OlderNotification items in Value; the newer type adds colour and message fields.
 * ForgotPasswordSendData carries only an email, and ForgotPasswordObject wraps a
 * ForgotPasswordResult. Login itself is internal and has only an empty constructor.
 */
using System.Collections.Generic;


namespace QuadaRo.viewModel
{
    class Login
    {
        public Login()
        {
        }
    }

    /// <summary>
    /// LocationID is typed object, so its runtime type depends on whatever fills it. AssignModules,
    /// SubUserPID and SubUserUserID are plain strings rather than collections.
    /// </summary>
    public class UserLogin
    {
        public int LID { get; set; }
        public string loginname { get; set; }
        public string password { get; set; }
        public int userID { get; set; }
        public int UserTypeID { get; set; }
        public object LocationID { get; set; }
        public bool IsActive { get; set; }
        public int DepartmentID { get; set; }
        public int RoleID { get; set; }
        public int Deboarding_Status { get; set; }
        public int ActionBy { get; set; }
        public int PartnerID { get; set; }
        public int Notification { get; set; }
        public string EmailID { get; set; }
        public string Phone { get; set; }
        public string UserName { get; set; }
        public string AssignModules { get; set; }
        public string SubUserPID { get; set; }
        public string SubUserUserID { get; set; }
    }

    public class LoginResult
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public UserLogin Result { get; set; }

    }

    /// <summary>
    /// Every member is a string, including uSERTYPEID and VersionID, so numeric values must be
    /// formatted as text before they are placed here.
    /// </summary>
    public class SendLoginData
    {
        public string lOGINNAME { get; set; }
        public string pASSWORD { get; set; }
        public string uSERTYPEID { get; set; }
        public string systemIP { get; set; }
        public string systemBrowser { get; set; }
        public string systemOS { get; set; }
        public string VersionID { get; set; }
        public string DeviceID { get; set; }
        public string PushNotificationID { get; set; }
        public string PlateformType { get; set; }

    }

    public class NewerNotification
    {
        public int NotificationCategoryID { get; set; }
        public string NotificationColor { get; set; }
        public int UserID { get; set; }
        public int Reference_ID { get; set; }
        public int NotificationID { get; set; }
        public string NotificationText { get; set; }
        public string NotificationDate { get; set; }
        public string Backgroundcolor { get; set; }
        public string NotificationMessage { get; set; }
    }

    public class OlderNotification
    {
        public int NotificationCategoryID { get; set; }
        public string NotificationColor { get; set; }
        public int UserID { get; set; }
        public int Reference_ID { get; set; }
        public int NotificationID { get; set; }
        public string NotificationText { get; set; }
        public string NotificationDate { get; set; }
    }

    /// <summary>
    /// Result and Value are lists of two different types, so code that shows both must read each
    /// list separately or map them to one type.
    /// </summary>
    public class NotificationObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public List<NewerNotification> Result { get; set; }
        public List<OlderNotification> Value { get; set; }
    }

    public class NotificationReadObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
    }

    public class ForgotPasswordSendData
    {
        public string EmailID { get; set; }
    }

    /// <summary>
    /// Unlike UserLogin, the user id here is named UserID and the email PEMAIL, so values copied
    /// between the two must be mapped by hand.
    /// </summary>
    public class ForgotPasswordResult
    {
        public string loginname { get; set; }
        public string password { get; set; }
        public string UserName { get; set; }
        public string PEMAIL { get; set; }
        public int UserID { get; set; }
    }

    public class ForgotPasswordObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public ForgotPasswordResult Result { get; set; }
    }
}
