// Stand-in for Plugin.FilePicker: picking a file asks CrossFilePicker.AskFile for the path of an
// existing file (the phone asks `file path?`); no hook, no answer or no such file is a cancelled
// pick (null). The allowed types are not enforced.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.FilePicker.Abstractions
{
    // A chosen file: its name, path and bytes.
    public class FileData
    {
        public FileData() { }

        public FileData(string filePath)
        {
            FilePath = filePath;
            FileName = Path.GetFileName(filePath);
        }

        public string FileName { get; }
        public string FilePath { get; }

        public Stream GetStream() => File.OpenRead(FilePath);
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile(string[] allowedTypes = null);
    }
}

namespace Plugin.FilePicker
{
    using Plugin.FilePicker.Abstractions;

    public static class CrossFilePicker
    {
        // Asked for the path of the file picked; the phone sets it.
        public static Func<string> AskFile { get; set; }

        public static IFilePicker Current { get; } = new PhonePicker();

        private sealed class PhonePicker : IFilePicker
        {
            public Task<FileData> PickFile(string[] allowedTypes = null)
            {
                string path = AskFile?.Invoke();
                return Task.FromResult(string.IsNullOrEmpty(path) || !File.Exists(path) ? null : new FileData(path));
            }
        }
    }
}
