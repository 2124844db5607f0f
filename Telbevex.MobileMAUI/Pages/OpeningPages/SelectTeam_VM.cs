/*
 * View model for the team selection page. Each query applied to the page triggers Refresh, which
 * calls the project selection route and rebuilds Items as one entry per project, holding its teams
 * sorted by name. Refresh reports the call info before using the results, and shows the no-teams
 * message only when the list is empty without an error. A successful apply-to-team popup refreshes
 * the list again.
 */
using System.Collections.ObjectModel;
using Telbevex.MobileMAUI.Popups;
using Telbevex.TrafficRouter.MobileTelbevex;

namespace Telbevex.MobileMAUI.Pages.OpeningPages;

/// <summary>
/// Team selection: the signed-in user's projects, each with the teams the user belongs to (or has asked to join).
/// </summary>
public class SelectTeam_VM : BasePage_VM, IQueryAttributable
{
    private string _UserText;
    private bool _HasNoAvailableTeams;

    public string UserText { set { _UserText = value; RaisePropertyChanged("UserText"); } get { return _UserText; } }

    public bool HasNoAvailableTeams { set { _HasNoAvailableTeams = value; RaisePropertyChanged("HasNoAvailableTeams"); } get { return _HasNoAvailableTeams; } }

    public string VersionNumber { get { return $"v{AppInfo.VersionString} ({((App)Application.Current).BuildNumber})"; } }

    public ObservableCollection<SelectTeamItem2_VM> Items { get; private set; } = new ObservableCollection<SelectTeamItem2_VM>();

    public SelectTeam_VM(bool debugConstantEnabled) : base(debugConstantEnabled)
    {
        Title = "Select Team";
        HasMenu = true;
    }

    /// <summary>
    /// Parameterless so that the page can create it without arguments.
    /// </summary>
    public SelectTeam_VM() : this(false)
    {
    }

    /// <summary>
    /// async void because the interface method returns nothing; Refresh catches its own exceptions,
    /// so none escape here.
    /// </summary>
    public async void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        await Refresh();
    }

    /// <summary>After applying to a team the list shows the new membership.</summary>
    public override async Task PopupCallback(BasePopupPage_VM popupPage_VM)
    {
        await base.PopupCallback(popupPage_VM);
        if (popupPage_VM is Popups.ApplyToTeam.ApplyToTeamPopup_VM && popupPage_VM.WasOkTapped)
            await Refresh();
    }

    public async Task Refresh()
    {
        var app = (App)Application.Current;
        Update_Busy_Status(true, "Loading teams...");
        try
        {
            // Cleared first so that a refresh never shows stale projects alongside new ones.
            Items.Clear();
            UserText = app.pipeTelbevex.currentUser?.D;
            var route = new ProjectSelectionRoute(app.pipeTelbevex);
            var results = await route.Go();
            // Reported before the results are used, so a failed call sets ErrorEncountered and
            // shows the page's error.
            PageHasReceivedCallInfo(app.pipeTelbevex, route.callinfo);
            // Rows missing a project or team are dropped, and the rest are grouped by project id.
            // For example, rows for projects 7, 7 and 9 make two entries, the first holding two
            // teams. The first row of each group supplies the project, asset and client lines.
            foreach (var project in (results?.Item2 ?? new()).Where(x => x.project != null && x.team != null).GroupBy(x => x.project.id))
            {
                var item = new SelectTeamItem2_VM(project.First());
                foreach (var captu in project.OrderBy(x => x.team.D))
                    item.teams.Add(new SelectTeamItem_VM(captu));
                Items.Add(item);
            }
            // ErrorEncountered is already set on a failed call, so the empty-list message does not
            // cover the error view.
            HasNoAvailableTeams = Items.Count == 0 && !ErrorEncountered;
        }
        catch (Exception ex)
        {
            await UnhandledPageExceptionEncountered_X(ex);
        }
        finally
        {
            // Busy is cleared on every path, including after an exception.
            Update_Busy_Status(false);
        }
    }
}
