/*
 * Declares an email-sending contract that takes the recipient, subject and body text.
 */
namespace QuadaRo
{
    public interface IEmailComposer
    {
        void SendEmail(string toAddress, string subject, string body);
    }

}
