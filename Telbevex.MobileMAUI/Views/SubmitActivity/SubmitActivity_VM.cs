/*
 * Runs the submit-activity panel's state. Init clears and refills the panel on the main thread,
 * then uses the app role to decide whether the panel is valid and shown, and copies the change
 * set's user comments. ResetOnMainThread refills SubmitActions with the destination statuses for
 * the role and EmailRows with the current team's email subscriptions, then resets the attachments
 * carousel. GetSelectedEmails reads the checked email rows back as "email|D" strings. Each
 * property setter raises a change notification only when the value really changes.
 */
using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views.Attachments;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.MobileAE;
using Obj = Telbevex.Base.Objects.Obj;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static Telbevex.Base.TelbevexConstants;

namespace Telbevex.MobileMAUI.Views.SubmitActivity
{
    /// <summary>
    /// Viewmodel is for "presentation" logic, as in it:
    /// 1/ interfaces the Model (the database)
    /// 2/ expose data directly to the view (the .xaml in this case)
    /// 3/ contains actions that the user can take on the view
    /// 4/ stores the state of the view
    /// </summary>
    public class SubmitActivity_VM : BaseView_VM
    {
        #region Public Properties

        /// <summary>
        /// Init sets this field from the change set; ResetOnMainThread does not touch it here, so
        /// it keeps its last value across resets.
        /// </summary>
        private string _AdditionalComments;
        public string AdditionalComments { 
            get
            {
                return _AdditionalComments;
            }
            set
            {
                if (_AdditionalComments != value)
                {
                    _AdditionalComments = value;
                    RaisePropertyChanged("AdditionalComments");
                }
            }
        }

        public AttachmentsCarousel_VM vm_Attachments { get; set; } 

        /// <summary>
        /// Cleared and refilled, never replaced, so views bound to this instance follow changes
        /// through collection notifications.
        /// </summary>
        public ObservableCollection<SubmitActivityEmailRow_VM> EmailRows { get; private set; }

        private bool _IsEmailsVisible;
        public bool IsEmailsVisible { get
            {
                return _IsEmailsVisible;
            }
            set
            {
                if (value!=_IsEmailsVisible)
                {
                    _IsEmailsVisible = value;
                    RaisePropertyChanged("IsEmailsVisible");
                }
            }
        }

        private bool _IsRaiseChecked;
        public bool IsRaiseChecked { get
            {
                return _IsRaiseChecked;
            }
            set
            {
                if (value!=_IsRaiseChecked)
                {
                    _IsRaiseChecked = value;
                    RaisePropertyChanged("IsRaiseChecked");
                }
            }
        }

        private bool _IsRaiseVisible;
        public bool IsRaiseVisible { get
            {
                return _IsRaiseVisible;
            }
            set
            {
                if (value!=_IsRaiseVisible)
                {
                    _IsRaiseVisible = value;
                    RaisePropertyChanged("IsRaiseVisible");
                }
            }
        }

        /// <summary>
        /// Filled from the role's destination statuses; stays empty for roles with no list.
        /// </summary>
        public ObservableCollection<DestinationStatus_Base> SubmitActions { get; private set; }


        #endregion

        public SubmitActivity_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
        {
            IsVisible = false; // hidden by default - only visible when shown for a location

            // Initialise sub-viewmodels
            vm_Attachments = new AttachmentsCarousel_VM(parentPage_vm);
            EmailRows = new ObservableCollection<SubmitActivityEmailRow_VM>();
            SubmitActions = new ObservableCollection<DestinationStatus_Base>();
        }




        #region ShowLocation

        /// <summary>
        /// When csm is null, AdditionalComments keeps its previous value.
        /// </summary>
        public void Init(ChangeSetForMobile csm)
        {
            if (MainThread.IsMainThread)
            {
                ResetOnMainThread();
            }
            else
            {
                // Off the main thread the reset is only queued and Init does not wait for it, so
                // it may run after the rest of this method.
                MainThread.BeginInvokeOnMainThread(ResetOnMainThread);
            }

            // Decide whether to show based on role
            var cRole = ((App)Application.Current).GetRole();
            // Only CA, TM and VTL go on; any other role, including unknown ones, marks the panel
            // invalid and returns early, skipping visibility, comments and the re-measure.
            switch (cRole)
            {
                case TelbevexRoles.CA:
                case TelbevexRoles.TM:
                case TelbevexRoles.VTL:
                    {
                       this.IsValid = true;
                       break;
                    }
                case TelbevexRoles.TL:
                case TelbevexRoles.ADMIN:
                case TelbevexRoles.COORD:
                case TelbevexRoles.M:
                default:
                    {
                        this.IsValid = false; 
                        return;
                    }
            }
          

            this.IsVisible = true; // make visible

            if (csm != null)
            {
                AdditionalComments = csm.UserComments;
            }
            
            // Visibility and content may have changed, so the parent page is asked to measure its
            // layout again.
            parentPage_vm.InvalidateMeasureInBackground();
        }

        public override void ResetOnMainThread()
        {
            base.ResetOnMainThread();

            var app = (App)Application.Current;

            // clear all containers
            EmailRows.Clear();
            SubmitActions.Clear();

            Task.Delay(100);

            DestinationStatuses_MAUI DSta = new();

            var cRole = app.GetRole();
            List<DestinationStatus_Base> DSs = null;
            // CA and VTL use the TL list minus its first PVT entry, and TM uses the TM list. TL
            // and all other roles leave DSs null, so no submit actions are added.
            switch (cRole)
            {
                case TelbevexRoles.CA:
                case TelbevexRoles.VTL:
                    {
                        DSs = DSta.GetForTL();
                        var dspvt = DSs.Where(x => x.context == DestinationStatus_Base.enContext.PVT).FirstOrDefault();
                        // FirstOrDefault finds one match, so only the first PVT entry is removed.
                        if (dspvt != null) DSs.Remove(dspvt); // no public status submission allowed from TL
                        break;
                    }
                case TelbevexRoles.TM:
                    {
                        DSs = DSta.GetForTM();
                        break;
                    }
                case TelbevexRoles.TL:

                    break;
                default:
                    break;
            }

            if (DSs != null)
            {
                foreach(var DS in DSs)
                {
                    SubmitActions.Add(DS);
                }
                Task.Delay(100);
            }

            // e-mail rows from the team's subscriptions
            foreach (var sub in app.CurrentTeamOptions?.EmailSubs ?? new())
                EmailRows.Add(new SubmitActivityEmailRow_VM(new DashboardAndTeamsEmailSetting { User = sub.Item1, EmailRel = sub.Item2 }));
            // A null CurrentTeamOptions or subscription list adds no rows, which hides the email
            // section.
            IsEmailsVisible = EmailRows.Count > 0;

            // The attachments carousel is reset with the panel, so earlier attachments don't carry
            // over.
            vm_Attachments.ResetOnMainThread();
        }
        #endregion




        public List<string> GetSelectedEmails()
        {
            if (!IsEmailsVisible) return null;
            if (EmailRows.Count == 0) return null;

            List<string> extra_emails = new List<string>();
            foreach(SubmitActivityEmailRow_VM row in EmailRows)
            {
                if (row.IsChecked)
                {
                    // The cast throws if the row's User is not an Obj.
                    extra_emails.Add(row.Setting.Email + "|" + ((Obj)row.Setting.User).D);
                }
            }
            if (extra_emails.Count == 0) return null;
            return extra_emails;
        }

    }
}
