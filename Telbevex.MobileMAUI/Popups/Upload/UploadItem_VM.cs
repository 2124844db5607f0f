/*
 * Lists queued change sets and runs their uploads. TransactionItem_VM is a read-only formatter
 * over one ChangeSetTransaction. UploadItem_VM binds one ChangeSetForMobile. Its Go method calls
 * the three ActivityUploadRoute steps in order: the payload from step one goes into step two, and
 * step two's result id and chosen status go into step three. The resulting transaction is then
 * passed to app.Uploader.
 */
using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.MobileMAUI.Pages; // for base page_vm
using System;
using System.Threading.Tasks;
using Telbevex.TrafficRouter.MobileAE;
using Telbevex.MobileMAUI.Views;
using System.Diagnostics;
using System.Security.Principal;
using BarcodeScanning;



namespace Telbevex.MobileMAUI.Popups.Upload
{
	/// <summary>
	/// Read-only view over one ChangeSetTransaction; each property reads the wrapped object on
	/// every access, so nothing is cached.
	/// </summary>
	public class TransactionItem_VM
	{
		private ChangeSetTransaction _ts;

		public string Activity_id { get { return $"Activity id: {_ts.Activity_id}"; } }

		public string Activity_Description { get { return _ts.Activity_Description; } }

		public ChangeSetForMobile.UploadStatuses UploadStatus { get { return _ts.UploadStatus; } }
		public Int64 DateTimeTicks { get { return _ts.DateTimeTicks; } }
		public string Message { get { return _ts.Message; } }
		public string TransactionId { get { return $"Transaction: {_ts.TransactionId}"; } }
		public string DateTimeString
		{
			get
			{
				// The stored value is treated as DateTime ticks, so 0 ticks formats as 01/01/0001
				// 00:00:00.
				DateTime ticks = new DateTime(DateTimeTicks);
				return ticks.ToString("dd/MM/yyyy HH:mm:ss");
			}
		}

		public TransactionItem_VM(ChangeSetTransaction ts)
		{
			_ts = ts;
		}
	}
	public class UploadItem_VM : BaseView_VM
	{
		public UploadItem_VM(BasePage_VM parentPage_vm, ChangeSetForMobile cs) : base(parentPage_vm)
		{
			cs4m = cs;
			// NewState is cast to the activity state enum to look up its grouped scope; when a
			// scope is found, its icon replaces the grey default image.
			var appState = ((App)App.Current).GroupedActivityStates.GetScopeForState((Base.Objects.ActivityInstance.State)cs4m.NewState);
			if (appState is not null)
				this.ItemImageURL = appState.icon_name;
		}

		public Base.CompositeObjects.ChangeSetPayload payload { get; set; }
		public ChangeSetForMobile cs4m { get; set; }
		private string _Message;

		public string Message
		{
			get
			{
				return _Message;
			}
			set
			{
				_Message = value;
				RaisePropertyChanged(nameof(Message));
			}
		}

		private string _ItemImageURL = "ic_activity_grey.png";
		public string ItemImageURL
		{
			get
			{
				return _ItemImageURL;
			}
			set
			{
				// Notification is raised only when the image actually changes, unlike Message and
				// ItemStatus, which raise on every set.
				if (_ItemImageURL != value)
				{
					_ItemImageURL = value;
					RaisePropertyChanged(nameof(ItemImageURL));
				}
			}
		}

		private ChangeSetForMobile.UploadStatuses _ItemStatus;
		public ChangeSetForMobile.UploadStatuses ItemStatus
		{
			get
			{
				return _ItemStatus;
			}
			set
			{
				_ItemStatus = value;
				RaisePropertyChanged(nameof(ItemStatus));
			}
		}

		private int _TransactionId;
		public string TransactionId
		{
			get
			{
				// Only a positive id is shown, so 42 gives "Transaction id: 42", while 0, the
				// default until Go assigns it, gives an empty string.
				if (_TransactionId > 0)
					return $"Transaction id: {_TransactionId}";
				else
					return "";
			}
		}

		public async Task Go()
		{
			try
			{
				Update_Busy_Status(true, "Uploading...");
				App app = ((App)(App.Current));

				this.ItemStatus = ChangeSetForMobile.UploadStatuses.UploadInProgress;
				Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
				{
					(App.Current.MainPage as AppShell).UpdateTitleView(); // title needs to say uploading X of Y
				});

				payload = await ActivityUploadRoute.Step1_GetPayloadForChangeset(app.pipeAE, cs4m); // has payload has payloadpack inside it

				TrafficRouterCallInfo info = await ActivityUploadRoute.Step2_Upload(app.pipeAE, payload);
				Message = info.ToString() ?? "";

				// An exception flagged in the call info marks the item for a later retry;
				// otherwise the upload counts as complete.
				if (info.exceptionEncountered)
					ItemStatus = ChangeSetForMobile.UploadStatuses.UploadFailedRetryLater;
				else
					ItemStatus = ChangeSetForMobile.UploadStatuses.UploadComplete;

				// TransactionId has no setter, so the backing field is written and the
				// notification is raised by hand.
				_TransactionId = info.result_int;
				RaisePropertyChanged(nameof(TransactionId));

				// Step three receives the final status and message chosen above, so it has to run
				// after them.
				ChangeSetTransaction ts = await ActivityUploadRoute.Step3_ChangeSetCompleted(app.pipeAE, cs4m, _TransactionId, ItemStatus, Message);

				await app.Uploader.ChangeSetHasFinished(cs4m, ts);
			}
			catch (Exception ex)
			{
				// fallback exception catch
				ItemStatus = ChangeSetForMobile.UploadStatuses.UploadFailedRetryLater; // this is set here so that the progress should show even if we can't go any further
				// A failure in any step ends here, even before an upload result exists, and the
				// exception text is appended to the message.
				this.Message = $"Error uploading activity. " + ex.Message;
			}
			finally
			{
				// Runs on every path, so the busy state set at the start is always cleared.
				Update_Busy_Status(false, "");
			}
		}
	}
}
