using System.Collections.ObjectModel;
using Telbevex.Base.CompositeObjects;

namespace Telbevex.MobileMAUI.Pages.OpeningPages;

/// <summary>A project of the team selection list: project, asset and client, then the user's teams in it.</summary>
public class SelectTeamItem2_VM : Base_VM
{
    public string Line1_Desc { get; private set; }
    public string Line2_Desc { get; private set; }
    public string Line3_Desc { get; private set; }

    public ObservableCollection<SelectTeamItem_VM> teams { get; private set; } = new ObservableCollection<SelectTeamItem_VM>();

    /// <summary>
    /// Descriptions come from the project's first row, and a missing project, asset or client
    /// leaves that line null. The caller adds the teams.
    /// </summary>
    public SelectTeamItem2_VM(ClientAssetProjectTeamUser captu) : base(false)
    {
        Line1_Desc = captu.project?.D;
        Line2_Desc = captu.asset?.D;
        Line3_Desc = captu.client?.D;
    }
}
