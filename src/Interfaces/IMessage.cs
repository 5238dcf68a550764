/*
 * Declares long and short alert methods, each taking the message text.
 */
namespace QuadaRo.Interfaces
{
    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
