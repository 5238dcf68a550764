/*
 * Declares the long and short alert methods that XFToast resolves and calls.
 */
namespace QuadaRo.Interfaces
{
    public interface Itoastmessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
