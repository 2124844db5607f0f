/*
 * View model for one email subscription row. The constructor sets the row's checkbox state from
 * the subscription type of the setting's email relation.
 */
using Telbevex.Base.Rel;
using Telbevex.TrafficRouter.MobileAE;
using Microsoft.Identity.Client;
using Mopups.Services;

namespace Telbevex.MobileMAUI.Views.SubmitActivity
{
    public class SubmitActivityEmailRow_VM
    {
        public bool IsChecked { get; set; }
        public bool IsEnabled { get; set; }
        public DashboardAndTeamsEmailSetting Setting { get; private set; }
        
        public SubmitActivityEmailRow_VM(DashboardAndTeamsEmailSetting setting)
        {
            this.Setting = setting;
            // The mapping is: system_required gives unchecked and locked, opt_out gives unchecked
            // but editable, and opt_in gives checked and locked. Any other value leaves both flags
            // at their default of false.
            switch (setting.EmailRel.rtC)
            {
                case Rel_Email_Parent_User.enSubscriptionType.system_required:
                    IsChecked = false;
                    IsEnabled = false;
                    break;
                case Rel_Email_Parent_User.enSubscriptionType.opt_out:
                    IsChecked = false;
                    IsEnabled = true;
                    break;
                case Rel_Email_Parent_User.enSubscriptionType.opt_in:
                    IsChecked = true;
                    IsEnabled = false;
                    break;
            }
        }
    }
}
