namespace Telbevex.Base
{
	/// <summary>
	/// Display state for one attachment row. Per the sample values above, FailMessage also carries
	/// success and progress text, and FileSizeDescription holds preformatted text such as "247 KB"
	/// rather than a number.
	/// </summary>
	public abstract class AttachmentFileObject
    {
		//Sample Values		DisplayName						FailMessage								FileDeleteVisible	IsPresentation		FileSizeDescription		DisplayCaption
												      								
		//After Download	IMG_20170631_151700.jpg			Downloaded: 31-Jun-201715:17		N					N					247 KB
		//After Upload		Mine 500 x 333 crop center.jpg	Uploaded 29-Jun-2019 09:05:44		N					Y					79 KB					PDF PRESENTATION
		//Not Downloaded	Evidence 1.jpg													N					N					123 KB
		//Uploading			Evidence 2 40% crop 675 x 498.jpg	Analysing Image, Resizing & Rotating...		N					N					49 KB
		//Upload failed		Evidence 2 40% crop 675 x 498.jpg	Upload failed, will retry in 1 min			Y					N					49 KB

		private string _DisplayName;
		public string DisplayName
		{
			get
			{
				return this._DisplayName;
			}

			set
			{
				this._DisplayName = value;
			}

		}

		private string _FailMessage;
		public string FailMessage
		{
			get
			{
				return this._FailMessage;
			}

			set
			{
				this._FailMessage = value;
			}

		}

		private bool _FileDeleteVisible;
		public bool FileDeleteVisible
		{
			get
			{
				return this._FileDeleteVisible;
			}

			set
			{
				this._FileDeleteVisible = value;
			}
		}

		private bool _IsPresentation;
		public bool IsPresentation
		{
			get
			{
				return this._IsPresentation;
			}

			set
			{
				this._IsPresentation = value;
			}
		}

		private string _FileSizeDescription;
		public string FileSizeDescription
		{
			get
			{
				return this._FileSizeDescription;
			}

			set
			{
				this._FileSizeDescription = value;
			}
		}

		//Expected to be Used for things like a label/note for PDF Presentation
		private string _DisplayCaption;
		public string DisplayCaption
		{
			get
			{
				return this._DisplayCaption;
			}

			set
			{
				this._DisplayCaption = value;
			}
		}

		/// <summary>
		/// Subclasses decide where the file lives. Callers must await the result rather than assume
		/// a local path exists.
		/// </summary>
		public abstract System.Threading.Tasks.Task<string> GetFilename();

		/// <summary>
		/// The meaning of the returned bool is left to each subclass.
		/// </summary>
		public abstract System.Threading.Tasks.Task<bool> Open();
	}
}
