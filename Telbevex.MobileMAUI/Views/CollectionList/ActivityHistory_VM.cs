/*
 * View model for an activity's history list that hands a fully loaded activity to the shared
 * object list view under the activity-history browse context.
 */
using static Telbevex.Base.MobileUser.Browsing;
using Telbevex.MobileMAUI.Pages;
using Telbevex.Base.CompositeObjects;

namespace Telbevex.MobileMAUI.Views.CollectionList
{
    public class ActivityHistory_VM : ObjListView_VM
    {
        public ActivityHistory_VM(BasePage_VM parentPage_vm) : base(parentPage_vm) { }
        /// <summary>
        /// The parameterless form leaves the base without a parent page view model.
        /// </summary>
        public ActivityHistory_VM() : base(null) { }

        public virtual void Init(ActivityFullyLoaded afl)
        {
            base.Init(afl, BrowseContexts.Activity_History, ""); 
        }

    }
}
