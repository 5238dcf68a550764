/*
 * Takes one NotificationID and wraps a single notification row, not a list, under Status, Message
 * and AuthToken.
 */
namespace QuadaRo.viewModel
{
    public class ViewNotificationPostData
    {
        public int NotificationID { get; set; }
    }

    public class ViewNotificationResult
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string AssignTo { get; set; }
        public string Date { get; set; }
        public string Q_Text { get; set; }
        /// <summary>
        /// This is the row's own Status, separate from the Status property on
        /// ViewNotificationObject.
        /// </summary>
        public string Status { get; set; }
    }

    public class ViewNotificationObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public ViewNotificationResult Result { get; set; }
    }
}
