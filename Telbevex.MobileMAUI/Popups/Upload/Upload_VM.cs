/*
 * Holds the state behind the upload popup: a queue of change sets waiting to upload and a list of
 * finished transactions, each wrapped in an item view model. Pipeline-level calls add, finish,
 * load or clear entries, and each of them ends in Refresh_UI_and_Timer. That method recomputes the
 * counts and caption texts and asks the shell to update its title view on the main thread. It also
 * starts a repeating timer while the queue has items and disposes it when the queue is empty. On
 * each tick, if the app is online and no item is in progress, the first item in the default status
 * is started.
 */
using Telbevex.MobileMAUI;
using Telbevex.MobileMAUI.Pages;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.MobileAE;
using System.Collections.ObjectModel;

namespace Telbevex.MobileMAUI.Popups.Upload
{
    public class Upload_VM : BasePopupPage_VM
    {
        #region properties

        private string _activitiesReadyForUpload;
        public string ActivitiesReadyForUpload
        {
            get => _activitiesReadyForUpload;
            set
            {
                _activitiesReadyForUpload = value;
                RaisePropertyChanged("ActivitiesReadyForUpload");
            }
        }

        private bool _ShowTransactionList;
        public bool ShowTransactionList
        {
            get => _ShowTransactionList;
            set
            {
                _ShowTransactionList = value;
                RaisePropertyChanged("ShowTransactionList");
            }
        }

        private bool _ShowUploadQueue;
        public bool ShowUploadQueue
        {
            get => _ShowUploadQueue;
            set
            {
                _ShowUploadQueue = value;
                RaisePropertyChanged("ShowUploadQueue");
            }
        }

        private int _TransactionListSize;
        public int TransactionListSize
        {
            get => _TransactionListSize;
            set
            {
                _TransactionListSize = value;
                RaisePropertyChanged("TransactionListSize");
            }
        }

        private int _UploadQueueSize;
        public int UploadQueueSize
        {
            get => _UploadQueueSize;
            set
            {
                _UploadQueueSize = value;
                RaisePropertyChanged("UploadQueueSize");
            }
        }

        private string _TransactionListCaption;
        public string TransactionListCaption
        {
            get => _TransactionListCaption;
            set
            {
                _TransactionListCaption = value; RaisePropertyChanged("TransactionListCaption");
            }
        }

        private string _UploadQueueCaption;
        public string UploadQueueCaption
        {
            get => _UploadQueueCaption;
            set
            {
                _UploadQueueCaption = value; RaisePropertyChanged("UploadQueueCaption");
            }
        }
        /// <summary>
        /// The upload queue. Items added through ChangeSetHasBeenAdded go in at index 0, so the
        /// newest are first.
        /// </summary>
        public ObservableCollection<UploadItem_VM> Items { get; private set; }
        /// <summary>
        /// Finished transactions, with the newest inserted first.
        /// </summary>
        public ObservableCollection<TransactionItem_VM> Transactions { get; private set; }

        #endregion

        public Upload_VM (BasePage_VM parentPage_vm, Views.BaseView_VM parentView_vm) : base (parentPage_vm, parentView_vm) 
        {
            // The queue view starts visible. ShowTransactionList keeps its default of false.
            ShowUploadQueue = true;

            Items = new ObservableCollection<UploadItem_VM>();
            Transactions = new ObservableCollection<TransactionItem_VM>();
        }

        #region methods exposed to the Pipeline level

        public async Task ChangeSetHasBeenAdded (ChangeSetForMobile cs)
        {
            // Any entry with the same idKey is removed first, so a change set appears once and a
            // re-added one moves to the top. For example, re-adding id 7 while it sits third puts
            // it at position 0.
            UploadItem_VM item = Items.FirstOrDefault(x => x.cs4m.idKey == cs.idKey);
            if (item != null)
                Items.Remove(item);
            Items.Insert(0, new UploadItem_VM(parentPage_vm, cs));

            await Refresh_UI_and_Timer();
        }

        public async Task ChangeSetHasFinished(ChangeSetForMobile cs, ChangeSetTransaction t)
        {
            // The transaction is recorded even when no queued item matched the change set.
            UploadItem_VM item = Items.FirstOrDefault(x => x.cs4m.idKey == cs.idKey);
            if (item != null)
                Items.Remove(item);
            Transactions.Insert(0, new TransactionItem_VM(t));

            await Refresh_UI_and_Timer();
        }

        public async Task LeaveContext()
        {
            // With both lists empty, the refresh below sees zero items and disposes the timer.
            Items.Clear();
            Transactions.Clear();

            await Refresh_UI_and_Timer();
        }

        public async Task LoadContext(PipelineMobileAE pipeAE)
        {
            // load ChangeSetForMobiles

            var loadedChangeSets = await Task.Run(() => ChangeSetFunctions
                .GetEverythingInTable(pipeAE.db2.db));

            // Items is not cleared here, so loaded change sets are appended after any entries
            // already queued. Both database reads run on the thread pool through Task.Run, and a
            // null result adds nothing.
            if (loadedChangeSets is not null)
                foreach (var cs in loadedChangeSets)
                    Items.Add(new UploadItem_VM(parentPage_vm, cs));

            // load ChangeSetTransactions

            Transactions.Clear(); //reset the UT list

            // load TransactionItems
            var loadedTransactions = await Task.Run(() => TransactionFunctions.GetEverythingInTable(pipeAE.db2.db));

            if (loadedTransactions is not null)
            {
                foreach (var T in loadedTransactions)
                    this.Transactions.Add(new TransactionItem_VM(T));
            }

            await Refresh_UI_and_Timer();
        }

        #endregion

        /// <summary>
        /// Null whenever no timer is running. Refresh_UI_and_Timer creates it when the queue has
        /// items and disposes it when the queue is empty.
        /// </summary>
        private System.Threading.Timer _Timer = null;
        const int TIMER_delay_before_start_ms = 5000;
        const int TIMER_in_ms = 5000;

        private async Task TimerTicked_QueueAnotherJob()
        {
            Log("TimerTicked_QueueAnotherJob");

            //first, check network status
            if (((App)Application.Current).IsOnline())
            {

                // only start another job if nothing is in progress - this is re-entrant control
                if (Items.FirstOrDefault(x => x.ItemStatus == ChangeSetForMobile.UploadStatuses.VoyageInProgress) == null)
                {
                    // Takes the first Default item in list order. Items in other statuses are
                    // passed over.
                    UploadItem_VM itemVM = Items.FirstOrDefault(x => x.ItemStatus == ChangeSetForMobile.UploadStatuses.Default);
                    if (itemVM != null)
                    {
                        await itemVM.Go();
                    }
                }
            }

            // The refresh after a tick also stops the timer once the last item has left the queue.
            await Refresh_UI_and_Timer();
        }

        private async Task Refresh_UI_and_Timer()
        {
            // refresh UploadQueue caption text
            UploadQueueSize = Items.Count;
            // With 0 items the caption is "(empty)" and the text is "upload queue empty". With 1
            // item they are "1" and "1 activity ready for upload". With 3 items they are "3" and
            // "3 activities ready for upload".
            if (UploadQueueSize == 0)
            {
                UploadQueueCaption = "(empty)";
                ActivitiesReadyForUpload = "upload queue empty";
            }
            else
            {
                UploadQueueCaption = UploadQueueSize.ToString();
                if (UploadQueueSize == 1)
                    ActivitiesReadyForUpload = "1 activity ready for upload";
                else
                    ActivitiesReadyForUpload = $"{UploadQueueSize} activities ready for upload";
            }

            // refresh TransactionList caption text
            TransactionListSize = Transactions.Count;
            if (TransactionListSize == 0)
                TransactionListCaption = "(none)";
            else
                TransactionListCaption = TransactionListSize.ToString();


            // refresh counter on meatball button
            MainThread.BeginInvokeOnMainThread(() =>
            {
                (Application.Current.MainPage as AppShell).UpdateTitleView();
            });

            // The timer's life follows the queue. It is disposed and nulled when the queue
            // empties, so a later addition creates a fresh one.
            if (Items.Count == 0)
            {
                if (_Timer != null)
                {
                    _Timer.Dispose();
                    _Timer = null;
                }
            }
            else
            {
                // A timer is created only when none exists, so repeated refreshes don't stack
                // timers. TIMER_in_ms is used for both the first delay and the period, so ticks
                // come at 5000 ms and then every 5000 ms.
                if (_Timer is null)
                    _Timer 
                        = new System.Threading.Timer(async (object state) => 
                            {
                                // The callback runs on a thread-pool thread. Because the lambda is
                                // async, the timer doesn't wait for a tick to finish before firing
                                // the next one.
                                await TimerTicked_QueueAnotherJob();
                            }, 
                            null, 
                            TIMER_in_ms,
                            TIMER_in_ms);
            }
        }
    }
}
