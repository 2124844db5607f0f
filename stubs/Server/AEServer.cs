// Stands in for the activity-engine (AE) server (the operations of MobileAEApiClient), which can't be had here; the
// Telbevex master server's operations are in MasterServer.cs. Each answer is worked out from the data and the call:
// the team's activities grouped by the pivot tree with state counts, searches, assets, files, and uploaded change sets.
using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Objects;
using ItemDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Objects_Sim_Relationships_Item;
using NodeDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_ViewModels_Pivot_PivotNode_VM;
using UdeDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Objects_UserDrivenEvent;

namespace Telbevex.Server
{
    public partial class Store
    {
        /// <summary>The AE team of a Telbevex team of the project that the user is an approved member of.</summary>
        Telbevex_Base_Objects_Team TeamAE(int user, int proj, int team)
        {
            if (!RelsOf(RelTypes.Team_User).Any(r => r.IdP == team && r.IdC == user && r.RtB == (int)Telbevex.Base.Rel.Rel_Parent_User.enStatus.Approved)
                || !RelsOf(RelTypes.Project_Team).Any(r => r.IdP == proj && r.IdC == team))
                throw new Refusal(403, $"User {user} has no approved access to team {team} of project {proj}.");
            var teamAE_id = Teams.First(t => t.Id == team).E;
            return AeTeams.First(t => t.Id == teamAE_id);
        }

        Telbevex_Base_Objects_Team TeamAE(Call c) => TeamAE(c.Int("user_id"), c.Int("proj_id"), c.Int("team_id"));

        List<ActDto> TeamActivities(Telbevex_Base_Objects_Team teamAE) => Activities.Where(a => a.Assignments?.Any(x => x.Parent?.Id == teamAE.Id) == true).ToList();

        bool IsAssigned(ActDto a, int user) => RelsOf(RelTypes.User_ActivityInstance).Any(r => r.IdP == user && r.IdC == a.Id);

        static bool Matches(string query, params string[] texts) => texts.Any(t => t?.Contains(query ?? "", StringComparison.OrdinalIgnoreCase) == true);

        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_TeamOptions TeamOptions(Call c)
        {
            var teamAE = TeamAE(c);
            Accesses.Add($"{DateTime.UtcNow:O} user {c.Int("user_id")} AE team {teamAE.Id}: {c.Str("device")}; {c.Str("version")}");
            return new()
            {
                Item1 = Info("LogAccessAndReturnTeamOptions"),
                Item2 = new Telbevex_Base_Business_TeamOptions
                {
                    TeamAE = teamAE,
                    EmailSubs = RelsOf(RelTypes.Email_Parent_User).Where(r => r.IdP == teamAE.Id && Users.Any(u => u.Id == r.IdC))
                        .Select(r => new Telbevex_Base_CompositeObjects_Tuples_Tuple2_UserRel_Email_Parent_User { Item1 = UserById(r.IdC.Value), Item2 = Copy<Telbevex_Base_Rel_Rel_Email_Parent_User>(r) }).ToList(),
                    PivotTrees = RelsOf(RelTypes.Project_PivotTree).Where(r => r.IdP == c.Int("proj_id")).Select(r => PivotTrees.First(p => p.Id == r.IdC))
                        .Select(p => new Telbevex_Base_CompositeObjects_Tuples_Tuple2_IntString { Item1 = p.Id, Item2 = p.D }).ToList(),
                },
            };
        }

        #region Pivot
        /// <summary>The team's activities in the states of the chosen state groups of the role, completed ones only when asked, the user's only when asked.</summary>
        List<ActDto> PivotActivities(Call c, bool restrictToJustThisUser)
        {
            var groups = ActivityStateForAppScope.GetStatesForRole_AE((TelbevexConstants.TelbevexRoles)c.Int("role"), null, new Project()) ?? new();
            var chosen = (c.Str("states") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            var states = groups.Where(g => chosen.Count == 0 || chosen.Contains(g.index)).SelectMany(g => g.included_states).ToHashSet();
            return TeamActivities(TeamAE(c)).Where(a => states.Contains((int)a.C) && (c.Bool("showCompleted") || (int)a.C != (int)ActivityInstance.State.PC_Accepted)
                && (!restrictToJustThisUser || IsAssigned(a, c.Int("user_id")))).ToList();
        }

        static List<int> StateCount(IEnumerable<ActDto> acts) => Enumerable.Range(1, 18).Select(s => acts.Count(a => (int)a.C == s)).ToList();

        static string LevelValue(ActDto a, int att_id) => Value(a.InstanceAtts, att_id) is string v && v != "" ? v : "(blank)";

        /// <summary>The node at the path of level values; its children (when asked) are the next level's values, or at the last level its activities;
        /// else one empty child stands for them (the app takes a node without children for a leaf).</summary>
        static NodeDto Node(PivotTreeRecord pt, List<ActDto> acts, List<string> path, bool restrict, bool withChildren)
        {
            int level = path.Count;
            string value = level == 0 ? pt.D : path[^1];
            var node = new NodeDto
            {
                Description = value, SubDescription = $"{acts.Count} activities", Level = level, RawAttribValue = level == 0 ? "" : value,
                IsFinalLevel = level == pt.Levels.Count, RestrictToJustThisUser = restrict, HasChildren = acts.Count > 0, StateCount = StateCount(acts),
                Obj = new ObjDto { A = (ObjTypesDto)ObjTypes.Folder, Id = 0, B = 0, C = level, D = value, E = pt.Id },
            };
            if (withChildren)
                node.ChildrenForJson = level == pt.Levels.Count
                    ? acts.Select(a => new NodeDto
                    {
                        Description = a.D, SubDescription = ActivityInstance.GetStateDescription((ActivityInstance.State)(int)a.C), Level = level + 1, RawAttribValue = a.Id.ToString(),
                        IsFinalLevel = true, RestrictToJustThisUser = restrict, HasChildren = false, StateCount = StateCount(new[] { a }),
                        Obj = new ObjDto { A = a.A, Id = a.Id, B = (int?)a.B, C = (int?)a.C, D = a.D, E = a.E },
                    }).ToList()
                    : acts.GroupBy(a => LevelValue(a, pt.Levels[level])).OrderBy(g => g.Key)
                        .Select(g => Node(pt, g.ToList(), path.Append(g.Key).ToList(), restrict, false)).ToList();
            else if (acts.Count > 0)
                node.ChildrenForJson = new List<NodeDto> { new() };
            return node;
        }

        /// <summary>Item2: the team's activities, Item3: the user's own, each with the first level of the pivot tree.</summary>
        Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_PivotNode_VM_PivotNode_VM PivotTop(Call c)
        {
            var pt = Find(PivotTrees, p => p.Id == c.Int("pt_id"), "Pivot tree");
            return new() { Item1 = Info("PivotTop"), Item2 = Node(pt, PivotActivities(c, false), new(), false, true), Item3 = Node(pt, PivotActivities(c, true), new(), true, true) };
        }

        /// <summary>The node at parentValues (the level values from the top, joined by Delim1, in any case) with its children.</summary>
        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_PivotNode_VM PivotNode(Call c)
        {
            var pt = Find(PivotTrees, p => p.Id == c.Int("pt_id"), "Pivot tree");
            var path = (c.Str("parentValues") ?? "").Split(TelbevexConstants.Delim1, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (path.Count > pt.Levels.Count) throw new Refusal(400, "parentValues go deeper than the pivot tree.");
            var acts = PivotActivities(c, c.Bool("restrictToJustThisUser"))
                .Where(a => path.Select((v, i) => string.Equals(LevelValue(a, pt.Levels[i]), v, StringComparison.OrdinalIgnoreCase)).All(x => x)).ToList();
            var node = Node(pt, acts, path.Select((v, i) => acts.Select(a => LevelValue(a, pt.Levels[i])).FirstOrDefault() ?? v).ToList(), c.Bool("restrictToJustThisUser"), true);
            return new() { Item1 = Info("PivotNode", acts.Count), Item2 = node };
        }
        #endregion

        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_ActivityFullyLoaded ActivityFetch(Call c)
        {
            var a = Find(TeamActivities(TeamAE(c)), x => x.Id == c.Int("activity_id"), $"Activity {c.Int("activity_id")}");
            var link = RelsOf(RelTypes.ActivityInstance_ExternalObj).FirstOrDefault(r => r.IdP == a.Id);
            var simObj = SimObjs.FirstOrDefault(s => s.Obj.Id == link?.RtB); // rtB: the external object (Rel_ActivityInstance_ExternalObj.idE)
            var role = (TelbevexConstants.TelbevexRoles)c.Int("role");
            int state = (int)a.C;
            return new()
            {
                Item1 = Info("ActivityFetch", a.Id.Value),
                Item2 = new Telbevex_Base_CompositeObjects_ActivityFullyLoaded
                {
                    Activity = a, ActivityRuleset = new() { A = (ObjTypesDto)ObjTypes.ActivityRuleset, Id = a.E, B = a.B }, // e: the ruleset, b: its category
                    Rs_ai = RulesetLink(a),
                    ExternalMatch = link, SimWrapper = simObj == null ? null : Wrapper(simObj), LastModifiedTicks = a.LastModifiedDateTicks,
                    AssignedTeamMembers = RelsOf(RelTypes.User_ActivityInstance).Where(r => r.IdC == a.Id).Select(r => Users.FirstOrDefault(u => u.Id == r.IdP)).Where(u => u != null).ToList(),
                    DataSignoffs = Signoffs.Where(s => s.Activity_id == a.Id).ToList<Telbevex_Base_ViewModels_DataSignoff_VM>(),
                    IsActivityDataEntryEnabled = role == Roles.TM ? state is 2 or 9 : (role is Roles.TL or Roles.TLA or Roles.PC or Roles.PCA or Roles.PE) && state is not (7 or 16),
                    IsDataSignoffsEnabled = (role is Roles.TL or Roles.TLA or Roles.PC or Roles.PCA) && state is 3 or 6 or 11 or 13,
                },
            };
        }

        /// <summary>The ad hoc templates of the team.</summary>
        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityTemplate Adhocs(Call c)
        {
            var teamAE = TeamAE(c);
            var templates = RelsOf(RelTypes.Team_ActivityTemplate).Where(r => r.IdP == teamAE.Id).Select(r => Templates.FirstOrDefault(t => t.Id == r.IdC)).Where(t => t != null).ToList();
            return new() { Item1 = Info("Adhocs", templates.Count), Item2 = templates };
        }

        /// <summary>A file's metadata, with its bytes when asked; an external one is an asset's reference file.</summary>
        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_BlobFile FileAnswer(Call c)
        {
            TeamAE(c);
            int id = c.Int("fileObj_id");
            if (c.Bool("isExternal") && !SimObjs.Any(s => s.RefFiles.Contains(id))) throw new Refusal(404, $"No reference file {id}.");
            return new() { Item1 = Info("Files", id), Item2 = c.Bool("includeBinaryData") ? Find(Files, f => f.Id == id, $"File {id}") : FileMeta(id) };
        }

        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityInstance SearchForActivities(Call c)
        {
            var found = TeamActivities(TeamAE(c)).Where(a => Matches(c.Str("query"), new[] { a.D }.Concat(a.InstanceAtts?.Select(x => x.DataRec?.V?.ToString()) ?? new string[0]).ToArray())).ToList();
            return new() { Item1 = Info("SearchForActivities", found.Count), Item2 = found };
        }

        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_XObj SearchForSimObject(Call c)
        {
            TeamAE(c);
            var found = SimObjs.Select(s => s.Obj).Where(x => x.Project == c.Int("proj_id") && Matches(c.Str("query"), x.D, x.TypeString, x.LocationString)).ToList();
            return new() { Item1 = Info("SearchForSimObject", found.Count), Item2 = found };
        }

        SimObj SimObjOfProject(Call c)
        {
            TeamAE(c);
            return Find(SimObjs, s => s.Obj.Id == c.Int("xo_id") && s.Obj.Project == c.Int("proj_id"), $"Asset {c.Int("xo_id")}");
        }

        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_SimObjectWrapper SimObjectWrapper(Call c) => new() { Item1 = Info("SimObjectWrapper"), Item2 = Wrapper(SimObjOfProject(c)) };

        Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_ActivityInstance SimObjectRelatedActivities(Call c)
        {
            var simObj = SimObjOfProject(c);
            var related = TeamActivities(TeamAE(c)).Where(a => RelsOf(RelTypes.ActivityInstance_ExternalObj).Any(r => r.IdP == a.Id && r.RtB == simObj.Obj.Id)).ToList();
            return new() { Item1 = Info("SimObjectRelatedActivities", related.Count), Item2 = related };
        }

        /// <summary>The asset with its connection points, reference files, connections (a cable's: both ends' rows), contents, place in the containment tree and layer.</summary>
        Telbevex_Base_CompositeObjects_SimObjectWrapper Wrapper(SimObj simObj)
        {
            ItemDto Item(SimObj s, int depth, ItemDto child) => new ItemDto
            {
                Xobj = s.Obj, Type = s.Obj.TypeString, Location = s.Obj.LocationString, Depth = depth, IdParent = s.Parent,
                HasChildren = SimObjs.Any(x => x.Parent == s.Obj.Id), ChildNodes = child == null ? null : new List<ItemDto> { child },
            };
            var chain = new List<SimObj>();
            for (var s = simObj; s != null; s = s.Parent == 0 ? null : SimObjs.FirstOrDefault(x => x.Obj.Id == s.Parent)) chain.Insert(0, s);
            ItemDto tree = null;
            for (int i = chain.Count - 1; i >= 0; i--) tree = Item(chain[i], i, tree);
            XObjDto X(int id) => SimObjs.First(s => s.Obj.Id == id).Obj;
            return new Telbevex_Base_CompositeObjects_SimObjectWrapper
            {
                Obj = simObj.Obj, GeoCoords = simObj.GeoCoords, ConnPnts = simObj.ConnPnts.Select(X).ToList(), RefFiles = simObj.RefFiles.Select(X).ToList(),
                Block = Block.Where(b => (simObj.Obj.B == 10 ? b.Connector_id : b.Component_id) == simObj.Obj.Id).ToList(),
                Wiring = Wiring.Where(w => (simObj.Obj.B == 10 ? w.Connector_id : w.Component_id) == simObj.Obj.Id).ToList(),
                Relationships = new Telbevex_Base_Objects_Sim_Relationships
                {
                    ContainedChildren = SimObjs.Where(s => s.Parent == simObj.Obj.Id).Select(s => s.Obj).ToList(),
                    TreeNodes = new List<ItemDto> { tree },
                    LayerLinks = simObj.Layer_id == 0 ? new() : new List<Telbevex_Base_Objects_Sim_Relationships_Layer> { new()
                    {
                        Layer_id = simObj.Layer_id, Layer_Name = simObj.Layer_Name,
                        Items = SimObjs.Where(s => s.Layer_id == simObj.Layer_id && s != simObj).Select(s => Item(s, 0, null)).ToList(),
                    } },
                },
            };
        }

        #region Upload
        /// <summary>Applies each change set (a new ad hoc when Activity_id is 0): data values, sign-offs, new state, and a user-driven
        /// event with the comments and the added files. Answers the transaction id in result_int.</summary>
        CallInfoDto ReceivePayload(Call c)
        {
            var payload = ChangeSetPayload.DeserializeFromJson(c.Body) ?? throw new Refusal(400, "No payload.");
            var user = UserById(payload.untrusted_user_id);
            if (Value(user.SystemAtts, User.ATT_idKey) != c.Claim("oid")) throw new Refusal(403, "The payload's user is not the signed-in one.");
            var teamAE = payload.teamTelbevex_id > 0 ? TeamAE(user.Id.Value, payload.proj_id, payload.teamTelbevex_id) : null;
            long now = DateTime.Now.Ticks;
            var files = (payload.ude_fileAdditions ?? new()).Select(f =>
            {
                var file = new FileDto { A = (ObjTypesDto)ObjTypes.BlobFile, Id = NextId(), D = f.Filename, Contents = f.BinaryData };
                SetAtt(file, 1101, (long)file.Id); SetAtt(file, 1102, (long)(f.BinaryData?.Length ?? f.Length)); SetAtt(file, 1103, f.Filename ?? ""); SetAtt(file, 1104, f.FileExtension ?? ""); SetAtt(file, 1105, "0");
                Files.Add(file);
                return FileMeta(file.Id.Value);
            }).ToList();
            foreach (var cs in payload.ChangeSets ?? new())
            {
                var a = cs.Activity_id == 0 ? RaiseAdhoc(cs, payload, teamAE, user.Id.Value)
                    : Find(teamAE == null ? Activities : TeamActivities(teamAE), x => x.Id == cs.Activity_id, $"Activity {cs.Activity_id}");
                foreach (var change in cs.DataChanges ?? new())
                {
                    var att = Find(a.InstanceAtts, x => x.Id == change.Item1, $"Attribute {change.Item1} of activity {a.Id}");
                    object v = att.C == (int)DataAtt.DataTypes.AttachmentBlock && long.TryParse(change.Item2, out long file_id) ? file_id : change.Item2;
                    att.DataRec = new Telbevex_Base_Objects_DataRec { IdA = att.Id, IdO = a.Id, Dt = att.C, V = v };
                }
                foreach (var signoff in cs.DataSignoffs ?? new())
                {
                    Signoffs.RemoveAll(s => s.Activity_id == a.Id && s.IdD == signoff.Item2 && s.TeamAE_id == (teamAE?.Id ?? 0));
                    Signoffs.Add(new Signoff { Activity_id = a.Id.Value, IdD = signoff.Item2, TeamAE_id = teamAE?.Id ?? 0, IsApproved = signoff.Item1 });
                }
                var before = (ActivityInstance.State)(int)a.C;
                if (cs.NewState != ActivityInstance.State.None) a.C = (Telbevex_Base_Objects_ActivityInstance_State)(int)cs.NewState;
                var ude = new UdeDto
                {
                    A = (ObjTypesDto)ObjTypes.UserDrivenEvent, Id = NextId(), B = (int)before, C = (int)a.C, E = 0, DateLastModifiedTicks = now, Team = teamAE?.D, User = user.D,
                    D = $"{ActivityInstance.GetStateDescription(before)} -> {ActivityInstance.GetStateDescription((ActivityInstance.State)(int)a.C)}", Files = files,
                };
                SetAtt(ude, 1121, payload.ude_userComments ?? ""); SetAtt(ude, 1124, (long)(teamAE?.Id ?? 0)); SetAtt(ude, 1125, payload.ude_systemComments ?? "");
                a.UserDrivenEvents.Add(ude);
                a.LastUserDrivenEvent_id = ude.Id;
                a.LastModifiedDateTicks = now;
                files = new();
            }
            return Info("ReceivePayload", ++lastTransaction);
        }

        /// <summary>A new ad hoc activity from the template, assigned to the team and the user, linked to the asset it was raised on.</summary>
        ActDto RaiseAdhoc(ChangeSet cs, ChangeSetPayload payload, Telbevex_Base_Objects_Team teamAE, int user_id)
        {
            var template = Find(Templates, t => t.Id == cs.Raising_Template_id, $"Template {cs.Raising_Template_id}");
            var a = new ActDto
            {
                A = (ObjTypesDto)ObjTypes.ActivityInstance, Id = NextId(), B = (Telbevex_Base_Objects_ActivityRuleset_Category)ActivityRuleset.Category.AdHoc,
                C = (Telbevex_Base_Objects_ActivityInstance_State)ActivityInstance.State.PC_Created, E = cs.Raising_Ruleset_id,
                D = ActivityInstance.GetAdhocName(template.D, cs.Raising_Desc, cs.AdhocCustomDescription), Execution_teamTelbevex_id = payload.teamTelbevex_id,
                LastModifiedDateTicks = DateTime.Now.Ticks, InstanceAtts = Copy<List<AttDto>>(template.TemplateAtts), UserDrivenEvents = new List<UdeDto>(),
                Assignments = new List<Telbevex_Base_CompositeObjects_ActivityAssignmentAndPlan>(),
            };
            if (teamAE != null)
                a.Assignments.Add(new() { Parent = teamAE, Assignment = new() { Id = NextId(), IdP = teamAE.Id, IdC = a.Id, Seq = 0,
                    RtA = (Telbevex_Base_Rel_RelTypes)RelTypes.Team_ActivityInstance, RtB = Telbevex_Base_Rel_Rel_ActivityRuleset_Teams_enRequiredActions._1, RtC = Telbevex_Base_Rel_Rel_Team_ActivityInstance_enStatus._2 } });
            Activities.Add(a);
            Rels.Add(new RelDto { Id = NextId(), IdP = user_id, IdC = a.Id, RtA = (Telbevex_Base_Rel_RelTypes)RelTypes.User_ActivityInstance, RtB = 0, RtC = 0, Seq = 0 });
            if (SimObjs.Any(s => s.Obj.Id == cs.Raising_SimObj_Manual_Id))
                Rels.Add(new RelDto { Id = NextId(), IdP = a.Id, IdC = cs.Raising_SimObj_Manual_Id, RtA = (Telbevex_Base_Rel_RelTypes)RelTypes.ActivityInstance_ExternalObj, RtB = cs.Raising_SimObj_Manual_Id, RtC = 0, Seq = 0 });
            return a;
        }

        /// <summary>The activity's link to its ruleset (e), made once so that its id stays the same.</summary>
        RelDto RulesetLink(ActDto a)
        {
            var link = RelsOf(RelTypes.ActivityRuleset_ActivityInstance).FirstOrDefault(r => r.IdC == a.Id);
            if (link == null) Rels.Add(link = new RelDto { Id = NextId(), IdP = a.E, IdC = a.Id, RtA = (Telbevex_Base_Rel_RelTypes)RelTypes.ActivityRuleset_ActivityInstance, RtB = 0, RtC = 0, Seq = 0 });
            return link;
        }
        #endregion
    }
}
