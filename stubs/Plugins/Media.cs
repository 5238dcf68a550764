// Stand-in for Plugin.Media: picking or taking a photo asks CrossMedia.AskFile for the path of an
// existing file (the phone asks `file path?`); no hook, no answer or no such file is a cancelled
// pick (null).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Medium
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; }
        public int CustomPhotoSize { get; set; }
    }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool AllowCropping { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; }
        public int CustomPhotoSize { get; set; }
        public bool SaveToAlbum { get; set; }
    }

    // A chosen photo: its path and its bytes.
    public class MediaFile
    {
        public MediaFile(string path) { Path = path; }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsPickPhotoSupported { get; }
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}

namespace Plugin.Media
{
    using Plugin.Media.Abstractions;

    public static class CrossMedia
    {
        // Asked for the path of the photo picked or taken; the phone sets it.
        public static Func<string> AskFile { get; set; }

        public static IMedia Current { get; } = new PhoneMedia();

        private sealed class PhoneMedia : IMedia
        {
            public Task<bool> Initialize() => Task.FromResult(true);
            public bool IsPickPhotoSupported => true;
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;

            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.FromResult(Choose());

            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Choose());

            private static MediaFile Choose()
            {
                string path = AskFile?.Invoke();
                return string.IsNullOrEmpty(path) || !File.Exists(path) ? null : new MediaFile(path);
            }
        }
    }
}
