/*
 * Provides the item view models used by the attachments carousel. The base type holds the bindable
 * display state: image source, placeholder icon, caption, extension, size text and visibility
 * flags. UpdatePlaceholderImages chooses between showing the picture and showing an info panel
 * with a type icon. Subclasses fill that state from three origins: pending additions whose bytes
 * are in memory, files already on disk, and server objects. Server objects fetch metadata in
 * Begin, download small files at once and larger ones only on OpenFile, and decompress compressed
 * contents. All items open files through the platform launcher from a path in the cache directory.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using System.IO;
using Microsoft.Maui.Graphics.Platform;
using Telbevex.Base;
using Microsoft.Maui.Controls;

namespace Telbevex.MobileMAUI.Views.Attachments
{
    public class CarouselItemBase_VM : BaseView_VM
    {
        private ImageSource _imageSource;
        public ImageSource imageSource
        {
            get => _imageSource;
            set
            {
                _imageSource = value;
                RaisePropertyChanged("imageSource");
            }
        }

        private bool _IsImageVisible;
        public bool IsImageVisible
        {
            get => _IsImageVisible;
            set
            {
                _IsImageVisible = value;
                RaisePropertyChanged("IsImageVisible");
            }
        }
        private string _placeholderSource;
        public string placeholderSource
        {
            get => _placeholderSource;
            set
            {
                _placeholderSource = value;
                RaisePropertyChanged("placeholderSource");
            }
        }

        private bool _placeholderVisible;
        public bool placeholderVisible
        {
            get => _placeholderVisible;
            set
            {
                _placeholderVisible = value;
                RaisePropertyChanged("placeholderVisible");
            }
        }

        private string _fileCaption;
        public string fileCaption
        {
            get => _fileCaption;
            set
            {
                _fileCaption = value;
                RaisePropertyChanged("fileCaption");
            }
        }

        private string _fileExtension;
        public string fileExtension
        {
            get => _fileExtension;
            set
            {
                // Normalises the extension to start with a dot: "pdf" becomes ".pdf" and ".pdf" is
                // kept. A null or empty value is stored unchanged.
                if (value != null && value.Length > 0 && !value.StartsWith("."))
                    _fileExtension = "." + value;
                else
                    _fileExtension = value;
                RaisePropertyChanged("fileExtension");
            }
        }

        private string _fileSizeDescription;
        public string fileSizeDescription
        {
            get => _fileSizeDescription;
            set
            {
                _fileSizeDescription = value;
                RaisePropertyChanged("fileSizeDescription");
            }
        }

        private bool _IsRemoveButtonEnabled;
        public bool IsRemoveButtonEnabled
        {
            get => _IsRemoveButtonEnabled;
            set
            {
                _IsRemoveButtonEnabled = value;
                RaisePropertyChanged("IsRemoveButtonEnabled");
            }
        }

        private bool _IsAttachmentInfoVisible;
        public bool IsAttachmentInfoVisible
        {
            get => _IsAttachmentInfoVisible;
            set
            {
                _IsAttachmentInfoVisible = value;
                RaisePropertyChanged("IsAttachmentInfoVisible");
            }
        }
        private string _fileName_NoExtension;
        /// <summary>
        /// Unlike the display properties, this and FileName_FullIncludingPath raise no change
        /// notification; they only hold names used to build and open the local copy.
        /// </summary>
        public string FileName_NoExtension
        {
            get => _fileName_NoExtension;
            set => _fileName_NoExtension = value;
        }

        private string _fileName_FullIncludingPath;
        public string FileName_FullIncludingPath
        {
            get => _fileName_FullIncludingPath;
            set => _fileName_FullIncludingPath = value;
        }

        public CarouselItemBase_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
        {
        }

        /// <summary>
        /// Opens whatever is at FileName_FullIncludingPath with the platform's default handler,
        /// using fileCaption as the title. Any exception, such as a missing file, is shown as an
        /// alert instead of being thrown.
        /// </summary>
        public virtual async Task OpenFile()
        {
            try
            {
                await Launcher.OpenAsync(new OpenFileRequest(fileCaption, new ReadOnlyFile(this.FileName_FullIncludingPath)));
            }
            catch (Exception ex)
            {
                await this.parentPage_vm.DisplayAlert("Error", ex.Message, "Ok");
            }
        }

        // Set the image or supported placeholder images into the display area
        public void UpdatePlaceholderImages()
        {
            // fileExtension must be non-null here, because ToLower on null throws. The match
            // ignores case, so ".JPG" counts as an image, but only ".png" and ".jpg" switch to
            // image display.
            string lower = this.fileExtension.ToLower();
            if (lower == ".png" || lower == ".jpg")
            {
                this.IsAttachmentInfoVisible = false;
                this.IsImageVisible = true;
            }
            else
            {
                this.IsAttachmentInfoVisible = true;
                this.IsImageVisible = false;
            }

            // The image is loaded from the local path only when no source exists yet, so a source
            // set earlier, such as the in-memory stream of a pending addition, is not replaced
            // here.
            if (this.IsImageVisible && this.imageSource == null)
            {
                this.imageSource = ImageSource.FromFile(this.FileName_FullIncludingPath);
                return;
            }
            // Only ".xls" and ".pdf" get a specific icon. Any other non-image extension, for
            // example ".xlsx" or ".docx", gets the generic attachment icon.
            if (this.fileExtension.ToLower() == ".xls")
            {
                this.placeholderVisible = true;
                this.placeholderSource = "ic_file_excel_blue.png";
                return;
            }
            if (this.fileExtension.ToLower() == ".pdf")
            {
                this.placeholderVisible = true;
                this.placeholderSource = "ic_file_pdf_blue.png";
                return;
            }
            this.placeholderVisible = true;
            this.placeholderSource = "ic_attach_blue.png";
        }

    }

    /// <summary>
    /// Represents a file chosen on the device but not yet stored; its bytes live only in the
    /// ChangeSet_FileAddition until OpenFile writes them out.
    /// </summary>
    public class CarouselItemChangeSet_VM : CarouselItemBase_VM
    {
        public ChangeSet_FileAddition csf { get; private set; }

        public CarouselItemChangeSet_VM(BasePage_VM parentPage_vm, ChangeSet_FileAddition csf) : base(parentPage_vm)
        {
            this.csf = csf;
            this.fileExtension = csf.FileExtension;
            this.fileCaption = csf.OriginalName;
            this.fileSizeDescription = Helpers.GetBytesReadable(csf.Contents.Length);
            // This cache path is only a target for OpenFile, and nothing is written here. Because
            // it uses the original name, two pending files with the same name share one path, and
            // the later open overwrites the earlier copy.
            this.FileName_FullIncludingPath = FileSystem.Current.CacheDirectory + "/" + csf.OriginalName;
            // For .png and .jpg, this call runs while imageSource is still null, so it first sets
            // a file-based source for the not-yet-written cache path. The stream source set two
            // lines below then replaces it.
            UpdatePlaceholderImages();
            // Of the item types in this file, only pending additions turn on the remove button.
            this.IsRemoveButtonEnabled = true;
            // The factory creates a new MemoryStream each time the image is read, so the picture
            // can be reloaded from the same bytes any number of times.
            imageSource = ImageSource.FromStream(() => new MemoryStream(csf.Contents));
            Update_Busy_Status(false);
        }

        public override async Task OpenFile()
        {
            try
            {
                // Writes the bytes to the cache path on every open, overwriting an earlier copy,
                // so the launcher always gets the current contents.
                File.WriteAllBytes(this.FileName_FullIncludingPath, this.csf.Contents);
                await Launcher.OpenAsync(new OpenFileRequest(fileCaption, new ReadOnlyFile(this.FileName_FullIncludingPath)));
            }
            catch (Exception ex)
            {
                await this.parentPage_vm.DisplayAlert("Error", ex.Message, "Ok");
            }
        }

    }

    /// <summary>
    /// Wraps a file that already exists on disk. Caption, extension, path and size all come from
    /// the FileInfo; for example, a file named "report.pdf" gives the caption "report.pdf" and the
    /// extension ".pdf".
    /// </summary>
    public class CarouselItemFileInfo_VM : CarouselItemBase_VM
    {
        public CarouselItemFileInfo_VM(BasePage_VM parentPage_vm, System.IO.FileInfo fi) : base(parentPage_vm)
        {
            this.fileCaption = fi.Name;
            this.fileExtension = fi.Extension;
            this.FileName_FullIncludingPath = fi.FullName;
            this.IsBusy = true;
            this.fileSizeDescription = Helpers.GetBytesReadable(fi.Length);
            UpdatePlaceholderImages();
        }
    }

    public class CarouselItemObj_VM : CarouselItemBase_VM
    {
        public BlobFile _bf { get; private set; }
        public bool _externalDataSource { get; private set; }
        public Telbevex.Base.Objects.Obj _file { get; private set; }
        public bool _fileExistsLocally { get; private set; }


        /// <summary>
        /// The cache name is "{projectId}_{fileId}", so copies of different files, or of the same
        /// file in different projects, never collide. The caption shows the id until Begin replaces
        /// it with the original name. _externalDataSource is true when the object's A value equals
        /// ObjTypes.DADXObj, and it is passed to every BlobFileRoute this item creates. A null file
        /// returns early with busy still set.
        /// </summary>
        public CarouselItemObj_VM(BasePage_VM parentPage_vm, Telbevex.Base.Objects.Obj file, bool needsInit) : base(parentPage_vm)
        {
            this._file = file;
            Update_Busy_Status(true, "Initialising...");
            if (this._file == null)
            {
                return;
            }
            App app = (App)Microsoft.Maui.Controls.Application.Current;
            this.FileName_NoExtension = $"{app.telbevexCaptu.project.id}_{_file.id}";
            this.fileCaption = this._file.id.ToString();
            this._externalDataSource = ((int)this._file.A == (int)Base.Objects.ObjTypes.DADXObj);
        }

        /// <summary>
        /// Fetches the blob record through a route whose last argument is false, and uses only its
        /// metadata (extension, original name, size). The download below repeats the route with
        /// true and reads Contents. If a copy from an earlier session is already in the cache, it
        /// is used directly. Otherwise only files under 1 MiB are downloaded now.
        /// </summary>
        public async Task Begin()
        {
            Update_Busy_Status(true, "Loading...");
            App app = (App)Microsoft.Maui.Controls.Application.Current;
            Telbevex.TrafficRouter.MobileAE.BlobFileRoute bf_route = new Telbevex.TrafficRouter.MobileAE.BlobFileRoute(app.aeParams, this._file.id, this._externalDataSource, false);
            BlobFile blobFile = await bf_route.Go();
            // On a route error, busy is cleared and the item keeps its id caption with no
            // extension or path.
            if (bf_route.callinfo.exceptionEncountered)
            {
                Update_Busy_Status(false, "");
                return;
            }
            this._bf = blobFile;
            this.fileExtension = this._bf.GetFileExtension();
            this.fileCaption = this._bf.GetOriginalName();
            // For example, project 12, file 345 and extension ".pdf" give "<cache>/12_345.pdf".
            this.FileName_FullIncludingPath = FileSystem.Current.CacheDirectory + "/" + this.FileName_NoExtension + this.fileExtension;
            this.fileSizeDescription = Helpers.GetBytesReadable((long)this._bf.GetBlobSize());
            this.UpdatePlaceholderImages();
            this._fileExistsLocally = System.IO.File.Exists(this.FileName_FullIncludingPath);
            if (this._fileExistsLocally)
            {
                if (this.IsImageVisible)
                    this.imageSource = ImageSource.FromFile(this.FileName_FullIncludingPath);
                Update_Busy_Status(false, "");
                return;
            }
            // 1048576 bytes is 1 MiB: a 900 KB file downloads now, while a 2 MB file waits until
            // the user opens it.
            if (this._bf.GetBlobSize() < 1048576L)
            {
                await this.DownloadInBackground();
            }
            Update_Busy_Status(false, "");
        }

        /// <summary>
        /// Downloads on demand. If the device is offline or the download fails, _fileExistsLocally
        /// stays false and nothing is opened.
        /// </summary>
        public override async Task OpenFile()
        {
            if (!this._fileExistsLocally)
            {
                await this.DownloadInBackground();
            }
            if (this._fileExistsLocally)
            {
                await base.OpenFile();
            }
        }

        /// <summary>
        /// When offline, this shows an alert and returns without changing the busy status; the
        /// callers in this class clear it afterwards. Compressed contents are written to
        /// "&lt;path&gt;.zip", extracted to the final path, and the zip is deleted. If extraction
        /// fails, any partial output is deleted too, and the item is not marked as local.
        /// </summary>
        private async Task DownloadInBackground()
        {
            App app = (App)Microsoft.Maui.Controls.Application.Current;
            if (!app.IsOnline())
            {
                await parentPage_vm.DisplayAlert("Offline", "Device is offline, file download unsuccessful.", "Ok");
                return;
            }
            Update_Busy_Status(true, "Downloading...");
            Telbevex.TrafficRouter.MobileAE.BlobFileRoute bf_route = new Telbevex.TrafficRouter.MobileAE.BlobFileRoute(app.aeParams, this._file.id, this._externalDataSource, true);
            BlobFile blobFile = await bf_route.Go();
            if (bf_route.callinfo.exceptionEncountered)
            {
                Update_Busy_Status(false, "");
                return;
            }
            this._bf = blobFile;
            string fn = this.FileName_FullIncludingPath;
            // GetIsCompressed is nullable; null is treated as not compressed.
            if (this._bf.GetIsCompressed().GetValueOrDefault())
            {
                string zipFile = fn + ".zip";
                File.WriteAllBytes(zipFile, this._bf.Contents);
                bool unzipped = await this.UnzipFileAsync(zipFile, fn);
                File.Delete(zipFile);
                if (!unzipped)
                {
                    File.Delete(fn);
                    Update_Busy_Status(false, "");
                    return;
                }
            }
            else
            {
                File.WriteAllBytes(fn, this._bf.Contents);
            }
            if (IsImageVisible)
                this.imageSource = ImageSource.FromFile(fn);
            _fileExistsLocally = true;
            Update_Busy_Status(false, "");
            UpdatePlaceholderImages();
        }

        /// <summary>
        /// Every file entry is extracted to the same output path with FileMode.Create, so when the
        /// archive holds several files, the last one remains. The loop stops at the first entry
        /// that cannot be decompressed. Any exception makes the method return false.
        /// </summary>
        private async Task<bool> UnzipFileAsync(string inputZipFileWithFullPath, string outputFileWithFullPath)
        {
            try
            {
                FileStream fileStreamIn = new FileStream(inputZipFileWithFullPath, FileMode.Open, FileAccess.Read);
                ICSharpCode.SharpZipLib.Zip.ZipInputStream zipInStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(fileStreamIn);
                ICSharpCode.SharpZipLib.Zip.ZipEntry entry = zipInStream.GetNextEntry();
                while (entry != null && entry.CanDecompress)
                {
                    if (entry.IsFile)
                    {
                        FileStream fileStreamOut = new FileStream(outputFileWithFullPath, FileMode.Create, FileAccess.Write);
                        byte[] buffer = new byte[4096];
                        int num;
                        // The loop ends after the read that returns 0; that final WriteAsync
                        // writes zero bytes and changes nothing.
                        do
                        {
                            num = await zipInStream.ReadAsync(buffer, 0, buffer.Length);
                            await fileStreamOut.WriteAsync(buffer, 0, num);
                        }
                        while (num > 0);
                        fileStreamOut.Close();
                    }
                    entry = zipInStream.GetNextEntry();
                }
                zipInStream.Close();
                fileStreamIn.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
