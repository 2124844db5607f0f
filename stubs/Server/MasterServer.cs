// Stands in for the Telbevex master server (the operations of MobileTelbevexApiClient), which can't be had here; the
// activity-engine (AE) server's operations are in AEServer.cs. Each answer is worked out from the data and the call.
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;

namespace Telbevex.Server
{
    public partial class Store
    {
        public object Answer(string operation, Call c) => operation switch
        {
            "AuthenticatedUser" => AuthenticatedUser(c),
            "ProjectSelection" => ProjectSelection(c.Int("user_id"), c.Bool("includePending")),
            "ApplyForTeam" => ApplyForTeam(c.Int("user_id"), c.Str("activation_code")),
            "AccessProject" => AccessProject(c),
            "DeleteMyAccount" => DeleteMyAccount(c.Int("user_id")),
            "ErrorForSupport" => ErrorForSupport(c.Body),
            "LogAccessAndReturnTeamOptions" => TeamOptions(c),
            "PivotTop" => PivotTop(c),
            "PivotNode" => PivotNode(c),
            "ActivityFetch" => ActivityFetch(c),
            "Adhocs" => Adhocs(c),
            "Files" => FileAnswer(c),
            "SearchForActivities" => SearchForActivities(c),
            "SearchForSimObject" => SearchForSimObject(c),
            "SimObjectWrapper" => SimObjectWrapper(c),
            "SimObjectRelatedActivities" => SimObjectRelatedActivities(c),
            "ReceivePayload" => ReceivePayload(c),
            _ => throw new Refusal(404, $"No operation {operation}."),
        };

        /// <summary>The user the bearer token's claims name (matched by oid, else by e-mail); the first sign-in creates it.</summary>
        Telbevex_Base_Objects_User AuthenticatedUser(Call c)
        {
            string oid = c.Claim("oid") ?? c.Str("oid"), email = c.Claim("emails") ?? c.Claim("email") ?? c.Str("email");
            if (oid == null || email == null) throw new Refusal(401, "The token names no account.");
            var user = Users.FirstOrDefault(u => Value(u.SystemAtts, User.ATT_idKey) == oid)
                ?? Users.FirstOrDefault(u => string.Equals(Value(u.SystemAtts, User.ATT_Email), email, StringComparison.OrdinalIgnoreCase));
            if (user == null)
            {
                Users.Add(user = new Telbevex_Base_Objects_User { A = (ObjTypesDto)ObjTypes.User, Id = NextId(), B = (int)User.AuthContexts.AzureCloud, C = 0, E = 0, D = c.Claim("name") ?? c.Str("display_name") ?? email });
                SetAtt(user, User.ATT_FamilyName, c.Claim("family_name") ?? c.Str("family_name") ?? "");
                SetAtt(user, User.ATT_GivenName, c.Claim("given_name") ?? c.Str("given_name") ?? "");
                SetAtt(user, User.ATT_Email, email);
            }
            SetAtt(user, User.ATT_idKey, oid);
            SetAtt(user, User.ATT_IdentityProvider, c.Claim("iss") ?? c.Str("iss") ?? "");
            return user;
        }

        /// <summary>One client/asset/project/team row for each team the user belongs to (pending requests too when asked).</summary>
        Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_Root_ListCAPTU ProjectSelection(int user_id, bool includePending)
        {
            var user = UserById(user_id);
            var rows = RelsOf(RelTypes.Team_User).Where(r => r.IdC == user_id && (includePending || r.RtB == (int)Rel_Parent_User.enStatus.Approved)).Select(team_user =>
            {
                var project_team = RelsOf(RelTypes.Project_Team).First(r => r.IdC == team_user.IdP);
                var asset_project = RelsOf(RelTypes.Asset_Project).First(r => r.IdC == project_team.IdP);
                var client_asset = RelsOf(RelTypes.Client_Asset).First(r => r.IdC == asset_project.IdP);
                var project = Projects.First(p => p.Id == project_team.IdP);
                return new Telbevex_Base_CompositeObjects_ClientAssetProjectTeamUser
                {
                    O1 = Clients.First(o => o.Id == client_asset.IdP), O2 = Assets.First(o => o.Id == asset_project.IdP), O3 = project,
                    O4 = Teams.First(t => t.Id == team_user.IdP), O5 = user, Project = project,
                    Rel1 = client_asset, Rel2 = asset_project, Rel3 = project_team, Rel4 = team_user, Team_user = Copy<Telbevex_Base_Rel_Rel_Parent_User>(team_user),
                };
            }).ToList();
            return new() { Item1 = Info("ProjectSelection", rows.Count), Item2 = Root, Item3 = rows };
        }

        /// <summary>The user's status in the team with that activation code: a new request is recorded as pending.</summary>
        int ApplyForTeam(int user_id, string activation_code)
        {
            UserById(user_id);
            var team = Team.IsActivationCodeValid(activation_code) ? Teams.FirstOrDefault(t => Value(t.SystemAtts, 1221) == activation_code) : null;
            if (team == null) return (int)Rel_Parent_User.enStatus.Denied;
            var rel = RelsOf(RelTypes.Team_User).FirstOrDefault(r => r.IdP == team.Id && r.IdC == user_id);
            if (rel == null)
                Rels.Add(rel = new RelDto { Id = NextId(), IdP = team.Id, IdC = user_id, RtA = (Telbevex_Base_Rel_RelTypes)RelTypes.Team_User, RtB = (int)Rel_Parent_User.enStatus.RequestPending, RtC = (int)Rel_Parent_User.enRole.Edit, Seq = 0 });
            return rel.RtB.Value;
        }

        /// <summary>Logs the access and answers the AE server's address: this same server.</summary>
        Telbevex_Api_Base_Models_StringModel AccessProject(Call c)
        {
            var teamAE = TeamAE(c);
            Accesses.Add($"{DateTime.UtcNow:O} user {c.Int("user_id")} project {c.Int("proj_id")} team {c.Int("team_id")} (AE team {teamAE.Id}): {c.Str("device")}; {c.Str("version")}");
            return new() { TheString = c.BaseUrl };
        }

        /// <summary>Removes the user with its memberships, subscriptions and assignments.</summary>
        object DeleteMyAccount(int user_id)
        {
            Users.Remove(UserById(user_id));
            Rels.RemoveAll(r => (r.IdC == user_id && (int?)r.RtA is (int)RelTypes.Team_User or (int)RelTypes.Email_Parent_User) || (r.IdP == user_id && (int?)r.RtA == (int)RelTypes.User_ActivityInstance));
            return null;
        }

        CallInfoDto ErrorForSupport(string report)
        {
            Reports.Add(report ?? "");
            return Info("ErrorForSupport", Reports.Count);
        }
    }
}
