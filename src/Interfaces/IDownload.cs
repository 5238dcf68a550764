/*
 * Declares a single download operation that takes one file string.
 */
namespace QuadaRo.Interfaces
{
    public interface IDownload
    {
        void Download(string File);

    }
}
