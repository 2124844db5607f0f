/*
 * Drives a single read-only attachment that can be viewed, opened or shared but not added or
 * removed. The first time the binding reads imageSource, InitAsync starts. It fetches the blob's
 * metadata, decides between image and info-panel display, and downloads files under 4 MiB into the
 * cache directory unless a copy is already there. Open and Share download on demand when no local
 * copy exists. The Update_Busy_Status override links the action buttons to the busy state, so they
 * are disabled during loading and downloading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Telbevex.TrafficRouter.MobileAE;

namespace Telbevex.MobileMAUI.Views.Attachments
{
    public class FileAttachment_VM : BaseView_VM
    {
        /// <summary>
        /// Set once by the imageSource getter so that repeated reads by the binding start InitAsync
        /// only once.
        /// </summary>
        private bool _InitStarted;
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

        private bool _IsActionButtonsEnabled;
        public bool IsActionButtonsEnabled
        {
            get => _IsActionButtonsEnabled;
            set
            {
                _IsActionButtonsEnabled = value;
                RaisePropertyChanged("IsActionButtonsEnabled");
            }
        }

        private ImageSource _imageSource;
        public ImageSource imageSource
        {
            // The first read starts InitAsync without awaiting it and returns null. When InitAsync
            // later assigns the real source through the setter, the change notification makes the
            // binding read again and get it.
            get
            {
                // Initialise the download the moment the image source is called for
                if (!_InitStarted)
                {
                    _InitStarted = true;
                    InitAsync();
                    return null;
                }
                else
                    return _imageSource;
            }
            set
            {
                _imageSource = value;
                RaisePropertyChanged("imageSource");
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
        public bool _externalDataSource { get; private set; }
        public Obj _file { get; private set; }
        public bool _fileExistsLocally { get; private set; }
        public BlobFile _bf { get; private set; }

        /// <summary>
        /// Computed on each read from the current application's project id and the file id, giving
        /// for example "12_345". With a null _file, the part after the underscore is empty.
        /// </summary>
        private string FileName_NoExtension
        {
            get
            {
                App app = (App)Microsoft.Maui.Controls.Application.Current;
                return $"{app.telbevexCaptu.project.id}_{this._file?.id}";
            }
        }

        private string FilePath => FileSystem.CacheDirectory + "/";

        /// <summary>
        /// ref file name including path
        /// </summary>
        public string FileName_FullIncludingPath => this.FilePath + this.FileName_NoExtension + this.fileExtension;

        /// <summary>
        /// Attachment with no functionality for adding/deleting attachments
        /// Opening the attachment will download it if the attachment hasn't previous been downloaded, which means data is required to be downloaded
        /// </summary>
        /// <param name="parentPage_vm"></param>
        /// <param name="file"></param>
        public FileAttachment_VM(BasePage_VM parentPage_vm, Obj file) : base(parentPage_vm)
        {
            Update_Busy_Status(true, "Initialising...");
            this._file = file;
            if (file == null)
                return;
            // _externalDataSource is true when the object's A value equals ObjTypes.DADXObj, and
            // it is passed to every BlobFileRoute this view model creates.
            this._externalDataSource = ((int)file.A == (int)Base.Objects.ObjTypes.DADXObj);
            // Assigned to the field directly, so this initial text raises no change notification.
            this._fileSizeDescription = "loading";
            this.fileCaption = this._file.D;
        }

        /// <summary>
        /// Fetches the contents with the route's last argument set to true. When offline, this
        /// shows an alert and returns with busy still set; InitAsync, Open and Share each clear it
        /// after this method returns. On a route error, it alerts the user and clears busy itself.
        /// Compressed contents pass through a temporary "&lt;path&gt;.zip" that is deleted after
        /// extraction.
        /// </summary>
        public async Task DownloadInBackground()
        {
            this.Update_Busy_Status(true, "Downloading...");
            App app = (App)Microsoft.Maui.Controls.Application.Current;
            if (!app.IsOnline())
            {
                await this.parentPage_vm.DisplayAlert("Offline", "Device is offline, file download unsuccessful.", "Ok");
                return;
            }
            BlobFileRoute bf_route = new BlobFileRoute(app.aeParams, this._file.id, this._externalDataSource, true);
            BlobFile blobFile = await bf_route.Go();
            if (bf_route.callinfo.exceptionEncountered)
            {
                await this.parentPage_vm.DisplayAlert("Error", "File download unsuccessful.", "Ok");
                this.Update_Busy_Status(false);
                return;
            }
            this._bf = blobFile;
            string fn = this.FileName_FullIncludingPath;
            if (this._bf.GetIsCompressed().GetValueOrDefault())
            {
                string zipFile = fn + ".zip";
                File.WriteAllBytes(zipFile, this._bf.Contents);
                await this.UnzipFileAsync(zipFile, fn);
                File.Delete(zipFile);
            }
            else
                File.WriteAllBytes(fn, this._bf.Contents);
            if (this.IsImageVisible)
                this.imageSource = ImageSource.FromFile(fn);
            // From here on, Open and Share use the cached file without downloading it again.
            this._fileExistsLocally = true;
        }

        /// <summary>
        /// Uses the route with its last argument false only for metadata. The image-or-info
        /// decision is made before the disk check, so IsImageVisible is already known when a cached
        /// copy's image source is set.
        /// </summary>
        public async Task InitAsync()
        {
            Update_Busy_Status(true, "Loading...");
            App app = (App)Microsoft.Maui.Controls.Application.Current;
            BlobFileRoute bf_route = new BlobFileRoute(app.aeParams, this._file.id, this._externalDataSource, false);
            BlobFile blobFile = await bf_route.Go();
            if (bf_route.callinfo.exceptionEncountered)
            {
                Update_Busy_Status(false);
                return;
            }
            this._bf = blobFile;
            this.fileCaption = this._file.D;
            this.fileExtension = this._bf.GetFileExtension();
            this.fileSizeDescription = Base.Helpers.GetBytesReadable(this._bf.GetBlobSize());
            this.UpdateIsAnImageFromFileExtension(this._bf.GetBlobSize());
            string fn = this.FileName_FullIncludingPath;
            this._fileExistsLocally = System.IO.File.Exists(fn);
            if (this._fileExistsLocally)
            {
                if (this.IsImageVisible)
                    this.imageSource = ImageSource.FromFile(fn);
                this.Update_Busy_Status(false, "");
                return;
            }
            else if (this._bf.GetBlobSize() < 4 * 1024 * 1024)
            {
                await this.DownloadInBackground();
            }
            this.Update_Busy_Status(false, "");
        }

        /// <summary>
        /// Busy is cleared in the finally block when a local copy was opened, and again at the end
        /// for the case where the download did not produce one.
        /// </summary>
        public async Task Open()
        {
            Update_Busy_Status(true, "Opening file...");
            if (!this._fileExistsLocally)
                await this.DownloadInBackground();
            if (this._fileExistsLocally)
            {
                string file2open = this.FileName_FullIncludingPath;
                try
                {
                    await Launcher.OpenAsync(new OpenFileRequest(this.fileCaption, new ReadOnlyFile(file2open)));
                }
                catch (Exception ex)
                {
                    await this.parentPage_vm.DisplayAlert("Error", ex.Message, "Ok");
                }
                finally
                {
                    Update_Busy_Status(false, "");                    
                }
            }
            Update_Busy_Status(false, "");
        }


        /// <summary>
        /// Unlike Open, a failure of the share request is not caught here and reaches the caller.
        /// </summary>
        public async Task Share()
        {
            Update_Busy_Status(true, "Opening file...");
            if (!this._fileExistsLocally)
                await this.DownloadInBackground();
            if (this._fileExistsLocally)
                await Microsoft.Maui.ApplicationModel.DataTransfer.Share.RequestAsync(new ShareFileRequest(new ShareFile((this.FileName_FullIncludingPath))));
            Update_Busy_Status(false, "");
        }

        /// <summary>
        /// Returns true only for ".png" or ".jpg" of at most 200000 bytes. For example, a
        /// 150000-byte .jpg is shown inline, while a 250000-byte .jpg or any .pdf gets the info
        /// panel. fileExtension must be non-null, because ToLower on null throws.
        /// </summary>
        public bool UpdateIsAnImageFromFileExtension(long fileSize)
        {
            string lower = this.fileExtension.ToLower();
            if (lower == ".png" || lower == ".jpg")
            {
                if (fileSize <= 200000)
                {
                    this.IsAttachmentInfoVisible = false;
                    this.IsImageVisible = true;
                    return true;
                }
                else
                {
                    this.IsAttachmentInfoVisible = true;
                    this.IsImageVisible = false;
                    return false;
                }
            }
            else
            {
                this.IsAttachmentInfoVisible = true;
                this.IsImageVisible = false;
                return false;
            }
        }

        /// <summary>
        /// Extracts every file entry to the same output path with FileMode.Create, so when the
        /// archive holds several files, the last one wins. It stops at the first entry that cannot
        /// be decompressed, and any exception makes it return false.
        /// </summary>
        private async Task<bool> UnzipFileAsync(string inputZipFileWithFullPath, string outputFileWithFullPath)
        {
            try
            {
                using (FileStream fileStreamIn = new FileStream(inputZipFileWithFullPath, FileMode.Open, FileAccess.Read))
                {
                    using (ICSharpCode.SharpZipLib.Zip.ZipInputStream zipInStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(fileStreamIn))
                    {
                        ICSharpCode.SharpZipLib.Zip.ZipEntry entry;
                        while ((entry = zipInStream.GetNextEntry()) is not null && entry.CanDecompress)
                        {
                            if (entry.IsFile)
                            {
                                using (FileStream fileStreamOut = new FileStream(outputFileWithFullPath, FileMode.Create, FileAccess.Write))
                                {
                                    byte[] buffer = new byte[4096];
                                    // Each chunk is written before the check, so the read that
                                    // returns 0 also performs one empty write before the loop
                                    // exits.
                                    while (true)
                                    {
                                        int bytesRead = await zipInStream.ReadAsync(buffer, 0, buffer.Length);
                                        await fileStreamOut.WriteAsync(buffer, 0, bytesRead);
                                        if (bytesRead <= 0)
                                            break;
                                    }
                                    fileStreamOut.Close();
                                }
                            }
                        }
                        zipInStream.Close();
                    }
                    fileStreamIn.Close();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whenever the busy state changes, the action buttons are set to the opposite, so controls
        /// bound to IsActionButtonsEnabled are disabled during initialising, loading, downloading
        /// and opening.
        /// </summary>
        public override void Update_Busy_Status(bool isBusy, string caption = "")
        {
            base.Update_Busy_Status(isBusy, caption);
            this.IsActionButtonsEnabled = !isBusy;
        }
    }

}
