using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Rel;

namespace Telbevex.MobileMAUI.Pages.OpeningPages;

/// <summary>A team of the team selection list: its name (marked when the membership awaits approval) and the user's role initials.</summary>
public class SelectTeamItem_VM : Base_VM
{
    public ClientAssetProjectTeamUser captu { get; private set; }
    public Rel_Parent_User team_user { get { return captu.team_user; } }

    public string Line3_Desc { get; private set; }
    public string Initials { get; private set; }

    public SelectTeamItem_VM(ClientAssetProjectTeamUser captu) : base(false)
    {
        this.captu = captu;
        Line3_Desc = captu.team?.D;
        // A pending request gets a readable note. Any other status except ACTIVE is appended by
        // its enum name, e.g. "Crew (AccessDeclined)".
        if (team_user?.rtB == Rel_Parent_User.enStatus.RequestPending)
            Line3_Desc += " (pending approval)";
        else if (team_user?.rtB != Rel_Parent_User.enStatus.ACTIVE)
            Line3_Desc += $" ({team_user?.rtB})";
        Initials = team_user?.GetInitials();
    }
}
