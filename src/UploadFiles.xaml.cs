/*
 * Collects photos, picked from the gallery or taken with the camera, and documents, picked through
 * a file picker, into two static observable lists that outlive this page. Each list is shown in
 * its own list view with a heading label, and the user can delete entries from either. Every added
 * item takes a number from one shared static counter, and the delete handlers find items by that
 * number through the tapped label's binding context. The upload button stores the combined count
 * in FileCount, sets Utils.File_upload and pops the page, leaving the items themselves in the
 * static lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadFiles : ContentPage
    {
        /// <summary>
        /// Static, so items chosen on an earlier visit survive closing the page, and the
        /// constructor shows them again.
        /// </summary>
        public static ObservableCollection<FileUploadModel> mediaFileList = new ObservableCollection<FileUploadModel>();
        public static ObservableCollection<FileUploadModel> fileDataList = new ObservableCollection<FileUploadModel>();
        /// <summary>
        /// Holds only the latest photo result; each entry in mediaFileList keeps its own reference
        /// to its photo.
        /// </summary>
        public static MediaFile mediaFile;
        public static FileData fileData;
        /// <summary>
        /// Combined size of both lists, recomputed on upload and after every delete.
        /// </summary>
        public static int FileCount = 0;
        /// <summary>
        /// Next item number, shared by photos and documents so numbers never clash across the two
        /// lists. It is never reset or reused here: after adding two photos and one file and
        /// deleting one of them, the next item still gets 4.
        /// </summary>
        public static int index = 1;

        public UploadFiles()
        {
            InitializeComponent();
            // Lists filled on an earlier visit are reattached and their views and headings shown;
            // an empty list leaves its view as the markup defines it.
            if (mediaFileList.Count > 0)
            {
                lv_image.IsVisible = true;
                lbl_image.IsVisible = true;
                lv_image.ItemsSource = mediaFileList;
            }

            if (fileDataList.Count > 0)
            {
                lv_file.IsVisible = true;
                lbl_file.IsVisible = true;
                lv_file.ItemsSource = fileDataList;
            }

            viewModel.GlobalVariables.FirebaseScreenTrack("Prime CRM Multiple File Upload", "Prime CRM Multiple File Upload");
        }

        async void PickPhoto_Clicked(object sender, EventArgs e)
        {
            // The media plugin must be initialized before its support flags are read.
            await CrossMedia.Current.Initialize();
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await DisplayAlert("No PickPhoto", ":( No PickPhoto available.", "OK");
                return;
            }

            mediaFile = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.Medium,
                CompressionQuality = 90,
                CustomPhotoSize = 90
            });

            // Null means the user cancelled the picker, so nothing is added and the counter is not
            // advanced.
            if (mediaFile == null)
                return;

            FileUploadModel file = new FileUploadModel()
            {
                mediaData = mediaFile,
                Index = index,
                ImagePath = mediaFile.Path
            };

            mediaFileList.Add(file);
            index = index + 1;

            lv_image.ItemsSource = mediaFileList;
            lbl_image.IsVisible = true;
            lv_image.IsVisible = true;
        }

        async void TakePhoto_Clicked(object sender, EventArgs e)
        {
            await CrossMedia.Current.Initialize();
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert("No Camera", ":( No camera available.", "OK");
                return;
            }

            mediaFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                Directory = "Sample",
                Name = $"{DateTime.Now.TimeOfDay}myImage.jpg",
                AllowCropping = true,
                PhotoSize = PhotoSize.Medium,
                CompressionQuality = 90,
                CustomPhotoSize = 90,
                SaveToAlbum = true
            });

            if (mediaFile == null)
                return;

            FileUploadModel file = new FileUploadModel()
            {
                mediaData = mediaFile,
                Index = index,
                ImagePath = mediaFile.Path
            };

            mediaFileList.Add(file);
            index = index + 1;

            lv_image.ItemsSource = mediaFileList;
            lbl_image.IsVisible = true;
            lv_image.IsVisible = true;
        }

        async void UploadFile_Clicked(object sender, EventArgs e)
        {
            // Counted at the moment of upload, so the total matches the lists exactly as they are
            // when the page closes.
            FileCount = fileDataList.Count + mediaFileList.Count;
            Utils.File_upload = "ADD";
            await Navigation.PopAsync();           
        }

        async void PickFile_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The MIME types for PDF, legacy and current Excel and Word formats, and CSV.
                string[] allowedTypes = new[] { "application/pdf","application/vnd.ms-excel",
                                                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                                                "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
                                                "text/csv",
                                                "application/msword"};

                await PickFile(allowedTypes);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception choosing file: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns the picked file, or null if the user cancels. If the picker throws, it returns
        /// whatever fileData held at that point. It adds the file to fileDataList and updates the
        /// list view itself, so callers may ignore the result.
        /// </summary>
        async Task<FileData> PickFile(string[] allowedTypes = null)
        {
            fileData = new FileData();
            try
            {
                fileData = await CrossFilePicker.Current.PickFile(allowedTypes);
                if (fileData == null)
                    return(fileData);

                FileUploadModel file = new FileUploadModel()
                {
                    files = fileData,
                    Index = index,
                    FileName = fileData.FileName
                };
                fileDataList.Add(file);
                index = index + 1;
                lv_file.ItemsSource = fileDataList;
                lbl_file.IsVisible = true;
                lv_file.IsVisible = true;

                return (fileData);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception choosing file: " + ex.ToString());
                return (fileData);
            }
        }

        async void DeleteImage_Click(object sender, EventArgs e)
        {
            var data = (Label)sender;

            // The delete label's binding context must convert to a number equal to an item's
            // Index, so "3" finds item 3. If nothing matches, s is null and Remove changes
            // nothing. Values outside the Int16 range throw.
            var s = mediaFileList.FirstOrDefault(x => x.Index == Convert.ToInt16(data.BindingContext.ToString()));
            mediaFileList.Remove(s);

            if (mediaFileList.Count > 0)
            {
                lbl_image.IsVisible = true;
                lv_image.ItemsSource = mediaFileList;
            }
            else
            {
                // Once the last photo is removed, both the list and its heading are hidden.
                lv_image.IsVisible = false;
                lbl_image.IsVisible = false;
                lv_image.ItemsSource = mediaFileList;
            }

            // Recomputed here so FileCount stays correct even if the user deletes items and never
            // presses upload again.
            FileCount = fileDataList.Count + mediaFileList.Count;
            Utils.File_upload = "ADD";
            XFToast.ShortMessage("Successfully Deleted");
        }

        async void DeleteFile_Click(object sender, EventArgs e)
        {
            var data = (Label)sender;

            var s = fileDataList.FirstOrDefault(x => x.Index == Convert.ToInt16(data.BindingContext.ToString()));
            fileDataList.Remove(s);

            if (fileDataList.Count > 0)
            {
                lbl_file.IsVisible = true;
                lv_file.ItemsSource = fileDataList;
            }
            else
            {
                lv_file.IsVisible = false;
                lbl_file.IsVisible = false;
                lv_file.ItemsSource = fileDataList;
            }

            FileCount = fileDataList.Count + mediaFileList.Count;
            Utils.File_upload = "ADD";
            XFToast.ShortMessage("Successfully Deleted");
        }
    }
}
