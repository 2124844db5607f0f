/*
 * Keeps one bindable list of attachment items for a carousel and fills it from two sources. Init
 * turns existing server-side files into items that load themselves in the background. AttachFile,
 * PickPhoto and TakePhoto add new local files: photos are first shrunk and re-encoded as JPEG in
 * the cache directory. AddFileResult then reads every chosen file into memory as a pending file
 * addition. FilesVisible and the busy status are updated around each of these operations so the
 * view can hide an empty carousel and show progress.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.MobileMAUI.Views.Attachments
{
    public class AttachmentsCarousel_VM : BaseView_VM
    {
        private const float photo_height = 1000f;
        private const float photo_width = 1000f;
        private const int photo_quality = 85;
        
        /// <summary>
        /// Holds server-backed items (CarouselItemObj_VM) and pending local additions
        /// (CarouselItemChangeSet_VM) side by side through their common base type, so one carousel
        /// binding shows both.
        /// </summary>
        public ObservableCollection<CarouselItemBase_VM> Attachments { get; set; }

        private bool _FilesVisible;
        public bool FilesVisible
        {
            get => _FilesVisible;
            set
            {
                _FilesVisible = value;
                RaisePropertyChanged("FilesVisible");
            }
        }

        public AttachmentsCarousel_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
        {
            this.Attachments = new ObservableCollection<CarouselItemBase_VM>();
            this.FilesVisible = false;
        }

        /// <summary>
        /// Each file becomes an item whose Begin runs without being awaited, so items appear in the
        /// collection at once and fill in their caption, size and image as their own loads finish.
        /// The busy status is cleared when the loop ends, not when those loads end. A null or empty
        /// list hides the carousel, and the finally block still clears busy on that early return.
        /// </summary>
        public void Init(List<BlobFile> files)
        {
            try
            {
                Update_Busy_Status(busy: true, "Initialising");
                if (files == null || files.Count == 0)
                {
                    this.FilesVisible = false;
                    return;
                }
                this.FilesVisible = true;
                foreach (BlobFile blobFile in files)
                {
                    CarouselItemObj_VM n = new CarouselItemObj_VM(this.parentPage_vm, blobFile, needsInit: true);
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                    n.Begin();
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                    this.Attachments.Add(n);
                    System.Threading.Tasks.Task.Delay(10);
                }
            }
            finally
            {
                Update_Busy_Status(busy: false, "");
            }
        }

        /// <summary>
        /// Same flow as the BlobFile overload, except that a null or empty list leaves FilesVisible
        /// true.
        /// </summary>
        public void Init(List<Telbevex.Base.External.XObj> files)
        {
            try
            {
                Update_Busy_Status(busy: true, "Initialising");
                if (files == null || files.Count == 0)
                {
                    this.FilesVisible = true;
                    return;
                }
                this.FilesVisible = true;
                foreach (var item in files)
                {
                    CarouselItemObj_VM n = new CarouselItemObj_VM(this.parentPage_vm, item, needsInit: true);
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                    n.Begin();
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
                    this.Attachments.Add(n);
                    System.Threading.Tasks.Task.Delay(50);
                }
            }
            finally
            {
                Update_Busy_Status(busy: false, "");
            }
        }

        /// <summary>
        /// Clears the base state first, then empties the item list and hides the carousel. The
        /// null-conditional Clear tolerates an Attachments list that has been set to null.
        /// </summary>
        public override void ResetOnMainThread()
        {
            base.ResetOnMainThread();
            this.FilesVisible = false;
            this.Attachments?.Clear();
        }

        /// <summary>
        /// A null result from the multi-file picker adds nothing. Picked files go straight to
        /// AddFileResult without any image resizing, whatever their type.
        /// </summary>
        public async Task AttachFile()
        {
            IEnumerable<FileResult> enumerable = await FilePicker.PickMultipleAsync(new PickOptions() { PickerTitle = "Select files..." });
            if (enumerable != null)
            {
                await this.AddFileResult(enumerable.ToList());
            }
        }

        public async Task PickPhoto()
        {
            // Photos chosen from the gallery go through the same resize path as camera shots.
            FileResult fileResult = await MediaPicker.Default.PickPhotoAsync(new MediaPickerOptions()
            {
                Title = "Select image..."
            });
            if (fileResult != null)
            {
                await this.ProcessImage(fileResult);
            }
        }
        public async Task TakePhoto()
        {
            // On devices without camera capture this method does nothing and shows no message.
            if (MediaPicker.Default.IsCaptureSupported)
            {
                FileResult fileResult = await MediaPicker.Default.CapturePhotoAsync();
                if (fileResult != null)
                {
                    await this.ProcessImage(fileResult);
                }
            }
        }

        /// <summary>
        /// Decodes the photo and downsizes it so that its longer side is at most 1680 while keeping
        /// the aspect ratio; for example, 4000×3000 becomes 1680×1260. The true argument disposes
        /// the decoded original. The result is saved as a new JPEG at quality 0.9 in the cache
        /// directory, and that new file is attached instead of the photo.
        /// </summary>
        private async Task ProcessImage(FileResult photo)
        {
            if (photo == null)
            {
                return;
            }

            Microsoft.Maui.Graphics.IImage image;

            try
            {
                string afile = Path.Combine(FileSystem.CacheDirectory, photo.FileName);
                using (var sourceStream = await photo.OpenReadAsync())
                {
                    image = Microsoft.Maui.Graphics.Platform.PlatformImage.FromStream(sourceStream).Downsize(1680, true);
                }
            }
            catch (PlatformNotSupportedException)
            {
                // no image processing on this platform: the photo is attached as taken
                await this.AddFileResult(new List<FileResult> { photo });
                // Only PlatformNotSupportedException takes this fallback. Any other decode error
                // leaves the method and reaches the caller.
                return;
            }

            // The name comes from the current tick count, so repeated photos get separate cache
            // files even when the source photos share a file name. The FileResult points at a path
            // that is written just below.
            photo = new FileResult(Path.Combine(FileSystem.CacheDirectory, DateTime.Now.Ticks.ToString() + ".jpg"));

            using (var fileStream = System.IO.File.OpenWrite(Path.Combine(FileSystem.CacheDirectory, photo.FileName)))
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                await image.SaveAsync(fileStream, Microsoft.Maui.Graphics.ImageFormat.Jpeg, 0.9f);
            }

            await this.AddFileResult(new List<FileResult> { photo });
        }

        /// <summary>
        /// Reads each file fully into memory as a ChangeSet_FileAddition and wraps it in a
        /// pending-addition item. Because the catch sits outside the loop, the first file that
        /// fails to read stops the rest; it shows one alert, and files already added stay in the
        /// list. Busy is cleared in the finally block whether or not an error occurred.
        /// </summary>
        private async Task AddFileResult(List<FileResult> files)
        {
            try
            {
                Update_Busy_Status(busy: true, "Adding images");
                this.FilesVisible = true;
                List<FileResult>.Enumerator enumerator = files.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        FileResult current = enumerator.Current;
                        ChangeSet_FileAddition cs = new ChangeSet_FileAddition();
                        cs.Contents = File.ReadAllBytes(current.FullPath);
                        // BlobSize is the byte count just read, so it matches Contents exactly.
                        cs.BlobSize = cs.Contents.Length;
                        cs.OriginalName = current.FileName;
                        // Path.GetExtension keeps the leading dot, so "scan.pdf" gives ".pdf"; a
                        // name without a dot gives an empty string.
                        cs.FileExtension = Path.GetExtension(current.FileName);
                        this.Attachments.Add(new CarouselItemChangeSet_VM(this.parentPage_vm, cs));
                    }
                }
                catch (Exception ex)
                {
                    await this.parentPage_vm.DisplayAlert("Process File Error", ex.Message, "Ok");
                }
            }
            finally
            {
                Update_Busy_Status(busy: false, "");
            }
            // FilesVisible is set to true again after the busy status clears, even when no file
            // was added.
            this.FilesVisible = true;
        }
    }
}
