/*
 * Loads the current adhoc activity templates from the running App and exposes them as a bindable
 * list of collection items for a content view. Refresh keeps the loaded list and fetches again
 * only when none is loaded or a forced refresh clears it, with a busy indicator around the fetch.
 */
using Telbevex.Base;
using static Telbevex.Base.MobileUser.Browsing;
using Telbevex.MobileMAUI.Pages;
using Telbevex.MobileMAUI.Views.CollectionList;

namespace Telbevex.MobileMAUI.Views.Adhocs
{
    public partial class AdhocsView : ContentView
    {
        public AdhocsView()
        {
            InitializeComponent();
        }
    }
}

namespace Telbevex.MobileMAUI.Views.Adhocs
{
  public class AdhocsView_VM : BaseView_VM
  {
    #region AdhocTemplates Property
    private List<CollItem_VM> _adhocTemplates;
    public List<CollItem_VM> AdhocTemplates
    {
      get
      {
        return _adhocTemplates;
      }
      set
      {
        _adhocTemplates = value;
        RaisePropertyChanged(nameof(AdhocTemplates));
      }
    }
    #endregion

    public AdhocsView_VM(BasePage_VM parentPage_vm) : base(parentPage_vm)
    {
    }

    public AdhocsView_VM() : base(null)
    {
    }

    public async Task Refresh(bool forceRefresh)
    {
      App app = (App)App.Current;

      // Clearing the field directly raises no change notification, so the old list stays bound
      // until a new one is assigned.
      if (forceRefresh)
        _adhocTemplates = null;
      if (_adhocTemplates != null)
        return;

      try
      {
        Update_Busy_Status(true, "Loading...");
        List<Telbevex.Base.Objects.ActivityTemplate> pagedAdhocTemplateData = await app.GetCurrentAdhocs();
        List<CollItem_VM> resultList = new List<CollItem_VM>();
        if (pagedAdhocTemplateData != null)
        {
          foreach (Telbevex.Base.Objects.ActivityTemplate obj in pagedAdhocTemplateData)
          {
            resultList.Add(new CollItem_VM(this.parentPage_vm, BrowseContexts.Unknown, obj, null, null));
          }
        }
        // If the fetch throws, the field stays null, so the next Refresh tries again.
        AdhocTemplates = resultList;
      }
      finally
      {
        Update_Busy_Status(false);
      }
    }
  }
}
