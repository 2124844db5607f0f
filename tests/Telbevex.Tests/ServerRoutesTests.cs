/*
 * Drives the client's routes, pipelines and converters against an in-process server and checks the
 * results against the server's seeded data. InitializeAsync starts a new server from ServerHost
 * and a new temp directory for each test, and DisposeAsync removes both, so writes such as
 * deletions or uploads do not carry into other tests. Tests sign in through the MobileTelbevex
 * pipeline. Most then open team 40 through project selection and project access, which yields the
 * address for a second, AE pipeline that runs the team-level routes. Write results are checked
 * through the server's Store.
 */
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Telbevex.Base;
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using Telbevex.MSALInterop;
using Telbevex.Server;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using ActivityStateForAppScope = Telbevex.Base.ActivityStateForAppScope;
using Telbevex.TrafficRouter.MobileAE;
using Telbevex.TrafficRouter.MobileTelbevex;
using Xunit;
using static Telbevex.Base.TelbevexConstants;
using AuthMethods = Telbevex.TrafficRouter.Base.PipelineBase.AuthMethods;
using ConnMethods = Telbevex.TrafficRouter.Base.PipelineBase.ConnMethods;

namespace Telbevex.Tests
{
    /// <summary>The routes of 003 and 004 through their pipelines, clients and converters against the server replacement
    /// (stubs/Server), started afresh for each test with its data.json; expected values are that file's.</summary>
    public class ServerRoutesTests : IAsyncLifetime
    {
        /// <summary>
        /// The seeded account that signs in as user 100.
        /// </summary>
        const string FieldUser = "field.user@telbevex.test";
        WebApplication server;
        string baseUrl, dir;
        /// <summary>
        /// Resolved from the running server on each use, so it reflects writes made through the
        /// routes.
        /// </summary>
        Store Store => server.Services.GetRequiredService<Store>();

        public async Task InitializeAsync()
        {
            (server, baseUrl) = await ServerHost.StartAsync();
            // Per-test directory for local files, handed to both pipelines and to every Auth
            // object; it is deleted recursively on disposal.
            dir = Directory.CreateTempSubdirectory("telbevex-tests-").FullName;
        }

        public async Task DisposeAsync()
        {
            await server.StopAsync();
            await server.DisposeAsync();
            Directory.Delete(dir, true);
        }

        async Task<PipelineMobileTelbevex> SignIn(string account)
        {
            // Cloud auth over the API with app version 1.0; AuthApi points the sign-in at the test
            // server, and MSALpreviousSignInName selects which account it resolves to.
            var pipe = new PipelineMobileTelbevex(AuthMethods.Cloud, ConnMethods.API, 1, 0, dir) { AuthApi = baseUrl, MSALpreviousSignInName = account };
            // Sign-in must finish before any route uses the pipeline, because it fills
            // currentUser.
            await pipe.Step1to4_SignIn(new Auth(Auth.AppContext.MOBILE_TELBEVEX, dir, false, null));
            return pipe;
        }

        /// <summary>As OpenDashboard.FromTeamSelection: project access gives the AE address, then the AE pipeline signs in.</summary>
        async Task<BasicAEParams> OpenTeam(PipelineMobileTelbevex pipe, int team_id)
        {
            // Project selection returns a tuple whose second item lists the user's client, asset,
            // project and team entries; Single fails unless exactly one is for the requested team.
            var captu = (await new ProjectSelectionRoute(pipe).Go()).Item2.Single(c => c.team.id == team_id);
            // Project access returns the address of the AE service for that team.
            string aeAddress = await ProjectAccess.Go(pipe, captu.project.id, captu.team.id, "test device", "test version");
            // The AE pipeline reuses the signed-in user, methods, version and account name but
            // targets the returned address.
            var ae = new PipelineMobileAE(pipe.AuthMethod, pipe.ConnMethod, pipe.currentUser, pipe.appMajor, pipe.appMinor, aeAddress, dir) { MSALpreviousSignInName = pipe.MSALpreviousSignInName };
            // Local storage is set up for this project and team before the AE sign-in.
            await ae.SQLite_Init2_WithCAPTUContext(captu);
            await ae.Step1to4_SignIn(new Auth(Auth.AppContext.mobileApp, dir, false, null));
            return new BasicAEParams(ae, captu.project.id, captu.team.id);
        }

        /// <summary>
        /// The grouped state indexes a team member sees on the AE side; the pivot routes count
        /// activities in these states.
        /// </summary>
        static List<int> TeamMemberStates => ActivityStateForAppScope.GetGroupedStateIndexes(ActivityStateForAppScope.GetStates_TM_AE(null));

        [Fact]
        public async Task SignIn_FetchesTheTokensUser_AndCreatesANewOneOnFirstSignIn()
        {
            var pipe = await SignIn(FieldUser);
            Assert.True(pipe.IsSignedIn);
            Assert.Equal((100, "Field User", FieldUser), (pipe.currentUser.id, pipe.currentUser.D, pipe.currentUser.GetEmail()));

            // An unknown account gets a new user built from the token's names, with an id outside
            // the seeded 100 and 101.
            var newcomer = await SignIn("new.person@telbevex.test");
            Assert.Equal(("New Person", "Person", "new.person@telbevex.test"), (newcomer.currentUser.D, newcomer.currentUser.GetFamilyName(), newcomer.currentUser.GetEmail()));
            Assert.DoesNotContain(newcomer.currentUser.id, new[] { 100, 101 });
            // Signing in again with the same account returns the same id, so the user is created
            // only once.
            Assert.Equal(newcomer.currentUser.id, (await SignIn("new.person@telbevex.test")).currentUser.id);
            // A new user has no teams.
            Assert.Empty((await new ProjectSelectionRoute(newcomer).Go()).Item2);
        }

        [Fact]
        public async Task ProjectSelection_ListsTheUsersTeamsWithPendingRequests()
        {
            var route = new ProjectSelectionRoute(await SignIn(FieldUser));
            var captus = (await route.Go()).Item2;
            // Team 42 is listed even though the request is still pending; the status is held in
            // rtB of the team-user relation.
            Assert.Equal(Rel_Parent_User.enStatus.RequestPending, captus.Single(c => c.team.id == 42).team_user.rtB);
            var captu = captus.Single(c => c.team_user.rtB == Rel_Parent_User.enStatus.Approved);
            Assert.False(route.callinfo.exceptionEncountered);
            // Exactly one entry is approved, carrying the full client, asset, project and team
            // chain; the team abbreviation is read from the system attribute at
            // Team.AttIdx.Abbreviation.
            Assert.Equal(("Northwind Utilities", "Harbour Substation", "Substation Upgrade", "Electrical Crew", "ELC"),
                (captu.client.D, captu.asset.D, captu.project.D, captu.team.D, captu.team.SystemAtts[(int)Team.AttIdx.Abbreviation].DataRec.vString()));
            Assert.Equal((TelbevexRoles.TM, Rel_Parent_User.enStatus.Approved), (captu.team_user.GetRole(), captu.team_user.rtB));
        }

        [Fact]
        public async Task ApplyForTeam_ErrorForSupport_DeleteMyAccount()
        {
            var pipe = await SignIn(FieldUser);
            // Each code gives a different status; the pending one leaves a relation from team 41,
            // as parent, to user 100 in the Store.
            Assert.Equal(Rel_Parent_User.enStatus.RequestPending, await ApplyForTeamAccess.Go(pipe, "41414141"));
            Assert.Equal(Rel_Parent_User.enStatus.Approved, await ApplyForTeamAccess.Go(pipe, "40404040"));
            Assert.Equal(Rel_Parent_User.enStatus.Denied, await ApplyForTeamAccess.Go(pipe, "12345678"));
            Assert.Contains(Store.Rels, r => r.IdP == 41 && r.IdC == 100 && r.RtB == (int)Rel_Parent_User.enStatus.RequestPending);

            // The entry ("12:00", "PivotTop", "timed out") appears in the report as "[12:00]
            // PivotTop +++ timed out".
            var logs = new List<Tuple<string, string, string>> { Tuple.Create("12:00", "PivotTop", "timed out") };
            Assert.True(await new ErrorForSupportRoute(pipe, new TrafficRouterCallInfo("PivotTopRoute"), logs).Go());
            // Exactly one report is stored, and it names the user who sent it.
            Assert.Contains("Field User", Assert.Single(Store.Reports));
            Assert.Contains("[12:00] PivotTop +++ timed out", Store.Reports[0]);

            // After deletion the user is gone from the Store; a later route call returns null and
            // sets exceptionEncountered instead of throwing.
            await DeleteMyAccount.Go(pipe);
            Assert.DoesNotContain(Store.Users, u => u.Id == 100);
            var route = new ProjectSelectionRoute(pipe);
            Assert.Null(await route.Go());
            Assert.True(route.callinfo.exceptionEncountered);
        }

        [Fact]
        public async Task TeamOptions_GiveTheAETeamSubscriptionsAndPivotTrees()
        {
            var aeParams = await OpenTeam(await SignIn(FieldUser), 40);
            // The AE pipeline signs in against the same server as the main one.
            Assert.Equal(baseUrl, aeParams.pipeline.AuthApi);
            var options = await new TeamOptionsRoute(aeParams, "test device", "test version").Go();
            // The team known as 40 on the main service is 140 on the AE side, with the same name.
            Assert.Equal((140, "Electrical Crew"), (options.teamAE.id, options.teamAE.D));
            var sub = Assert.Single(options.EmailSubs);
            Assert.Equal(("Lead User", "lead.user@telbevex.test"), (sub.Item1.D, sub.Item1.GetEmail()));
            var tree = Assert.Single(options.PivotTrees);
            Assert.Equal((70, "By Area and Discipline"), (tree.Item1, tree.Item2));
            Assert.Equal(2, Store.Accesses.Count);
        }

        [Fact]
        public async Task PivotTop_CountsStatesByArea_AndExpandsDownToActivities()
        {
            var aeParams = await OpenTeam(await SignIn(FieldUser), 40);
            // The route returns a pair: the team-wide tree and the tree of the user's own
            // activities.
            var (team, mine) = await new PivotTopRoute(aeParams, 70, TelbevexRoles.TM, TeamMemberStates, false).Go();
            // The team has 3 counted activities and 2 of them are the user's; StateCount is
            // indexed by grouped state, with one activity at each of indexes 1, 2 and 3.
            Assert.Equal((3, 2), (team.StateCount.Sum(), mine.StateCount.Sum()));
            Assert.Equal(new[] { 1, 1, 1 }, new[] { team.StateCount[1], team.StateCount[2], team.StateCount[3] });
            // The first level groups by area, and the user's own tree holds only North Yard.
            Assert.Equal(new[] { "North Yard", "South Yard" }, team.Children.Select(c => c.Description));
            Assert.Equal(new[] { "North Yard" }, mine.Children.Select(c => c.Description));
            // Setting the final flag raises the top count from 3 to 4, so it widens which
            // activities are counted.
            Assert.Equal(4, (await new PivotTopRoute(aeParams, 70, TelbevexRoles.TM, TeamMemberStates, true).Go()).Item1.StateCount.Sum());

            var north = team.Children[0];
            // Browsing below a node takes the node's raw values, lower-cased, as its key; the
            // result's children are the next level down.
            var disciplines = await new PivotBrowseRoute(aeParams, 70, TelbevexRoles.TM, TeamMemberStates, north.GetRawValues().ToLower(), false, false).Go();
            var electrical = Assert.Single(disciplines.Children);
            Assert.Equal(("Electrical", true, 2), (electrical.Description, electrical.isFinalLevel, electrical.StateCount.Sum()));
            // The returned node is re-attached to North Yard before its raw values are taken, so
            // the key for the next level carries the area as well as the discipline.
            electrical.ParentNode = north;
            var leaves = await new PivotBrowseRoute(aeParams, 70, TelbevexRoles.TM, TeamMemberStates, electrical.GetRawValues().ToLower(), false, false).Go();
            // At the final level the children hold the activities themselves, here 301 and 302.
            Assert.Equal(new[] { 301, 302 }, leaves.Children.Select(c => Assert.IsType<ActivityInstance>(c.Obj).id));
        }

        [Fact]
        public async Task ActivityFetch_GivesTheWholeActivity()
        {
            var afl = await new ActivityLoadRoute(await OpenTeam(await SignIn(FieldUser), 40), TelbevexRoles.TM, 301).Go();
            // In the assigned state, data entry is enabled and sign-offs are not.
            Assert.Equal(("Inspect transformer T1", ActivityInstance.State.TL_AssignedTo_TM, true, false),
                (afl.Activity.D, afl.Activity.C, afl.isActivityDataEntryEnabled, afl.isDataSignoffsEnabled));
            // Picks the single instance attribute of the given data type, so the activity must
            // hold exactly one of each type used.
            DataRec Rec(DataAtt.DataTypes type) => afl.Activity.InstanceAtts.Single(a => a.C == type).DataRec;
            // Each data type is read through its own accessor; the date is compared in UTC, and
            // the attachment block's raw value is the long file id 601.
            Assert.Equal(("North Yard", 72.5, new DateTime(2025, 6, 2), true, "HSS-T1-0001", "51.5072,-0.1276,12", 601L),
                (Rec(DataAtt.DataTypes.String).vString(), Rec(DataAtt.DataTypes.Numeric).vDouble(), Rec(DataAtt.DataTypes.Date).vDate()?.ToUniversalTime(), Rec(DataAtt.DataTypes.Boolean).vBoolean(),
                 Rec(DataAtt.DataTypes.Barcode).vString(), Rec(DataAtt.DataTypes.GeoCoords).vString(), Rec(DataAtt.DataTypes.AttachmentBlock).v));
            var pickList = afl.Activity.InstanceAtts.Single(a => a.C == DataAtt.DataTypes.PickList);
            // A pick list keeps its options in its PickListValues system attribute as one
            // semicolon-separated string.
            Assert.Equal(("Electrical", "Electrical;Mechanical;Civil"), (pickList.DataRec.vString(), pickList.SystemAtts[(int)DataAtt.SysAttIdx.PickListValues].DataRec.vString()));
            var assignment = Assert.Single(afl.Activity.Assignments);
            // The one assignment is to AE team 140, with completion required.
            Assert.Equal((140, Rel_ActivityRuleset_Teams.enRequiredActions.ForCompletion), (Assert.IsType<Team>(assignment.Parent).id, assignment.Assignment.rtB));
            Assert.Equal(602, Assert.Single(Assert.Single(afl.Activity.UserDrivenEvents).Files).id);
            Assert.Equal("Field User", Assert.Single(afl.AssignedTeamMembers).D);
            var sim = afl.SimWrapper;
            // The asset wrapper carries its geo coordinates, two connection points and one
            // reference file, 603.
            Assert.Equal(("Transformer T1", "51.5072,-0.1276,12", 2, 603), (sim.Obj.D, sim.GeoCoords, sim.ConnPnts.Count, Assert.Single(sim.RefFiles).id));
            Assert.Equal(("Switchgear SG-2", "L1"), (Assert.Single(sim.Block).OppositeComponent_Description, Assert.Single(sim.Wiring).ConnectorWire_Marker));
            Assert.Equal("Harbour Substation Layout", Assert.Single(sim.Relationships.TreeNodes).xobj.D);
            Assert.Equal(new[] { "Cable C-12", "Switchgear SG-2" }, Assert.Single(sim.Relationships.LayerLinks).Items.Select(i => i.xobj.D));
        }

        [Fact]
        public async Task Search_FindsActivitiesAndAssetsByText_AndAnAssetsWrapperAndActivities()
        {
            var aeParams = await OpenTeam(await SignIn(FieldUser), 40);
            // Activity search ignores case: upper-case text finds 301.
            Assert.Equal(new[] { 301 }, (await new SearchForActivitiesRoute(aeParams, "TRANSFORMER").Go()).Select(a => a.id));
            // Text from a location value also matches, giving two activities.
            Assert.Equal(new[] { 303, 304 }, (await new SearchForActivitiesRoute(aeParams, "south yard").Go()).Select(a => a.id));
            var assets = await new SearchForSimObjectsRoute(aeParams, "t1").Go();
            // Asset search can return other kinds of object as well; B == 9 narrows the results to
            // the single asset hit, and every result contains T1, matched against the lower-case
            // query.
            Assert.Equal(new[] { "Transformer T1" }, assets.Where(x => x.B == 9).Select(x => x.D));
            Assert.All(assets, x => Assert.Contains("T1", x.D));

            var layout = await new SimObjectWrapperRoute(aeParams, 500).Go();
            Assert.Equal((14, 1819, 3), (layout.Obj.B, layout.Obj.C, layout.Relationships.ContainedChildren.Count));
            // Only activity 303 relates to asset 502.
            Assert.Equal(new[] { 303 }, (await new SimObjectRelatedActivitiesRoute(aeParams, 502).Go()).Select(a => a.id));
        }

        [Fact]
        public async Task Upload_AppliesTheChangeSets_AndTheFetchShowsThem()
        {
            var aeParams = await OpenTeam(await SignIn(FieldUser), 40);
            var pipe = aeParams.pipeline;
            // Exactly one ad hoc template is offered, with three template attributes.
            var template = Assert.Single(await new AdhocsRoute(aeParams).Go());
            Assert.Equal(("Defect Report", 3), (template.D, template.TemplateAtts.Count));

            // Runs the client's upload path for one change set: insert it locally, add one data
            // change and one file, build the payload from those rows, send it, then mark it
            // completed. The steps run in this order because the payload is read from what the
            // local rows hold. Returns the server's result_int.
            async Task<int> Upload(ChangeSetForMobile csm, string att_v, int att_id)
            {
                csm.idKey = await ChangeSetFunctions.InsertChangeSet(pipe.db2.db, csm);
                await ChangeSetFunctions.UpdateChangeSetWithDataChanges(pipe.db2.db, csm.idKey, new() { new ChangeSet_DataChange { DataAtt_id = att_id, v = att_v } });
                // BlobSize matches the 3 bytes of "80%".
                await ChangeSetFunctions.UpdateChangeSetWithFileAdditions(pipe.db2.db, csm.idKey, new() { new ChangeSet_FileAddition { OriginalName = "oil.txt", FileExtension = ".txt", Contents = Encoding.UTF8.GetBytes("80%"), BlobSize = 3 } });
                var payload = await ActivityUploadRoute.Step1_GetPayloadForChangeset(pipe, csm);
                var result = await ActivityUploadRoute.Step2_Upload(pipe, payload);
                Assert.False(result.exceptionEncountered);
                // Completing with Success removes the local row, as the count check after the
                // first upload confirms.
                await ActivityUploadRoute.Step3_ChangeSetCompleted(pipe, csm, result.result_int, ChangeSetForMobile.UploadStatuses.Success, "");
                return result.result_int;
            }
            Assert.Equal(1, await Upload(new ChangeSetForMobile { Activity_id = 301, NewState = (int)ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL, UserComments = "Oil topped up" }, "80", 2003));
            Assert.Equal(0, await ChangeSetFunctions.GetTableCount(pipe.db2.db));

            var afl = await new ActivityLoadRoute(aeParams, TelbevexRoles.TM, 301).Go();
            // The upload moved 301 to awaiting-check, stored 80 in attribute 2003 and turned data
            // entry off.
            Assert.Equal((ActivityInstance.State.TM_DoneAndAwaitingCheckBy_TL, 80.0, false), (afl.Activity.C, afl.Activity.InstanceAtts.Single(a => a.id == 2003).DataRec.vDouble(), afl.isActivityDataEntryEnabled));
            // The upload appends a user-driven event carrying the comment, the uploader's name and
            // the file.
            var ude = afl.Activity.UserDrivenEvents.Last();
            Assert.Equal(("Oil topped up", "Field User", "oil.txt"), (ude.UserComment, ude.User, Assert.Single(ude.Files).GetOriginalName()));

            // A raise change set has no Activity_id; instead it names the template, the ruleset
            // taken from template.E, the description and asset 501.
            var raise = new ChangeSetForMobile { Raising_Template_id = template.id, Raising_Ruleset_id = template.E, Raising_Desc = "Transformer T1", Raising_SimObj_Manual_Id = 501 };
            Assert.Equal(2, await Upload(raise, "Oil seep at drain valve", 2101));
            var found = Assert.Single(await new SearchForActivitiesRoute(aeParams, "oil seep").Go());
            // The raised activity is named from the template and description, starts in
            // PC_Created, and is found through the text uploaded into attribute 2101.
            Assert.Equal(("Defect Report: Transformer T1", ActivityInstance.State.PC_Created), (found.D, found.C));
            // Asset 501 now relates to the new activity, listed ahead of 301.
            Assert.Equal(new[] { found.id, 301 }, (await new SimObjectRelatedActivitiesRoute(aeParams, 501).Go()).Select(a => a.id));
        }

        [Fact]
        public async Task Files_GiveMetadata_AndTheBytesWhenAsked()
        {
            var aeParams = await OpenTeam(await SignIn(FieldUser), 40);
            // With both flags false only the metadata comes back, and Contents stays null.
            var meta = await new BlobFileRoute(aeParams, 602, false, false).Go();
            Assert.Equal(("inspection-notes.txt", true, 175), (meta.GetOriginalName(), meta.GetIsCompressed(), meta.GetBlobSize()));
            Assert.Null(meta.Contents);

            // With the last flag true the bytes arrive as a zip archive whose entry keeps the
            // original file name.
            var zipped = await new BlobFileRoute(aeParams, 602, false, true).Go();
            using var zip = new ZipInputStream(new MemoryStream(zipped.Contents));
            Assert.Equal("inspection-notes.txt", zip.GetNextEntry().Name);
            Assert.Equal("Oil level 72.5; no leaks found on T1.", new StreamReader(zip).ReadToEnd());

            // For file 603, with both flags true, the contents come back as plain bytes that
            // decode directly without unzipping.
            var external = await new BlobFileRoute(aeParams, 603, true, true).Go();
            Assert.Equal("Transformer T1 datasheet: 11kV/400V, 1000kVA.", Encoding.UTF8.GetString(external.Contents));
        }
    }
}
