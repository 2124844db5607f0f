/*
 * Checks library pieces that run without the app: converting API objects into base objects,
 * storing objects and pivot trees in a temporary SQLite database, the REST client against an
 * in-process message handler, and reading the signed-in user from token claims. Each test builds
 * its own inputs. The SQLite test makes a fresh temp directory. The client test reuses one
 * FakeServer for three calls, changing its answer and status between them.
 */
using System.Net;
using System.Net.Http;
using Microsoft.Rest;
using Newtonsoft.Json;
using Telbevex.Base;
using Telbevex.Base.MobileUser;
using Telbevex.Base.Objects;
using Telbevex.MSALInterop;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Telbevex.TrafficRouter.MobileTelbevex;
using Xunit;

namespace Telbevex.Tests;

public class LibraryTests
{
    /// <summary>
    /// Builds an API attribute whose type code is the DataAtt value of ObjTypes, cast through int
    /// because the API enum is a separate type and only the numeric code carries over; the record's
    /// IdA repeats the attribute id.
    /// </summary>
    static Telbevex_Base_Objects_DataAtt Att(int id, object v) =>
        new() { A = (Telbevex_Base_Objects_ObjTypes)(int)ObjTypes.DataAtt, Id = id, DataRec = new Telbevex_Base_Objects_DataRec { IdA = id, V = v } };

    [Fact]
    public void A2B_Obj_picks_the_class_from_the_type_code_and_copies_atts()
    {
        // Attribute 99999 is not one of User's constants, yet the last assert expects it in the
        // result, so conversion copies unknown attributes as well as known ones.
        var dto = new Telbevex_Base_Objects_Obj { A = (Telbevex_Base_Objects_ObjTypes)(int)ObjTypes.User, Id = 7, D = "Ann", SystemAtts = new List<Telbevex_Base_Objects_DataAtt> { Att(User.ATT_Email, "ann@x.test"), Att(99999, "extra") } };
        // Go chooses the User subclass from the type code; IsType fails on a base type or on any
        // other subclass.
        var user = Assert.IsType<User>(A2B_Obj.Go(dto));
        Assert.Equal((7, "Ann"), (user.id, user.D));
        Assert.Equal("ann@x.test", user.SystemAtts.Single(a => a.id == User.ATT_Email).DataRec.v);
        Assert.Contains(user.SystemAtts, a => a.id == 99999);

        // A Team code yields a Team, and an object left with the default type code yields null
        // rather than an exception.
        Assert.IsType<Team>(A2B_Obj.Go(new Telbevex_Base_Objects_Obj { A = (Telbevex_Base_Objects_ObjTypes)(int)ObjTypes.Team }));
        Assert.Null(A2B_Obj.Go(new Telbevex_Base_Objects_Obj()));
    }

    [Fact]
    public async Task Objects_and_pivot_nodes_round_trip_through_sqlite()
    {
        // A fresh directory per run keeps database files from earlier runs out of this test; Init
        // must complete before any function uses ctx.db.
        var dir = Directory.CreateTempSubdirectory().FullName;
        var ctx = new LorvoTecDbContext(dir, "T_");
        await ctx.Init();

        // Writing id 5 twice checks that CreateOrUpdateAsync updates in place: the read-back holds
        // the second description.
        await ObjFunctions.CreateOrUpdateAsync(ctx.db, new Team { id = 5, D = "Crew", C = 3 });
        await ObjFunctions.CreateOrUpdateAsync(ctx.db, new Team { id = 5, D = "Crew B", C = 3 });
        var team = Assert.IsType<Team>(await ObjFunctions.GetAsync(ctx.db, 5));
        Assert.Equal("Crew B", team.D);

        // A three-level tree: the top, one child with a raw attribute value, and an empty
        // grandchild.
        var top = new PivotNode_ForMobile { Obj = new Team { id = 1 }, StateCount = new List<int> { 2, 0, 1 } };
        top.Children.Add(new PivotNode_ForMobile { Obj = new Team { id = 2 }, RawAttribValue = "north", StateCount = new List<int> { 1 } });
        top.Children[0].Children.Add(new PivotNode_ForMobile());
        // The tree is stored under 4, role TL and an empty state list, and GetAsync below must
        // pass the same three to find it.
        await PivotTopFunctions.ReplaceAsync(ctx.db, 4, TelbevexConstants.TelbevexRoles.TL, new List<int>(), top);

        var back = await PivotTopFunctions.GetAsync(ctx.db, 4, TelbevexConstants.TelbevexRoles.TL, new List<int>());
        Assert.Equal(new[] { 2, 0, 1 }, back.StateCount);
        var child = Assert.Single(back.Children);
        // Level was never set on the child, yet it reads back as 1, so the round trip assigns
        // depth from the node's position.
        Assert.Equal(("north", 1), (child.RawAttribValue, child.Level));
        // The empty grandchild comes back as a node described as "Loading...".
        Assert.Equal("Loading...", Assert.Single(child.Children).Description);
        // Same id and state list but role TM finds nothing, so the role is part of the lookup.
        Assert.Null(await PivotTopFunctions.GetAsync(ctx.db, 4, TelbevexConstants.TelbevexRoles.TM, new List<int>()));
    }

    /// <summary>
    /// Replaces the network for the client: it records the last request and its body and replies
    /// with whatever Status and Answer hold at the time of the call.
    /// </summary>
    class FakeServer : HttpMessageHandler
    {
        public HttpRequestMessage Request;
        public string Body;
        public HttpStatusCode Status = HttpStatusCode.OK;
        public string Answer;
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            Request = request;
            // GET requests carry no content, so Body becomes null for them.
            Body = request.Content == null ? null : await request.Content.ReadAsStringAsync(ct);
            return new HttpResponseMessage(Status) { Content = new StringContent(Answer) };
        }
    }

    [Fact]
    public async Task Api_client_sends_the_operation_and_reads_the_answer()
    {
        var fake = new FakeServer { Answer = "{\"theString\":\"http://ae.test/\"}" };
        var api = new MobileTelbevexApiClient("http://master.test/", new HttpClient(fake), new TokenCredentials("tok"), false, "");

        var answer = await api.AccessProject_GETAsync(3, 4, 5, "phone", "1.2");
        Assert.Equal("http://ae.test/", answer.TheString);
        // The arguments land in the query string in the order user, project, team, device,
        // version, appended to the base address.
        Assert.Equal("http://master.test/api/AccessProject?user_id=3&proj_id=4&team_id=5&device=phone&version=1.2", fake.Request.RequestUri.ToString());
        // TokenCredentials uses the Bearer scheme by default, so the header is "Bearer" followed
        // by the token.
        Assert.Equal("Bearer tok", fake.Request.Headers.Authorization.ToString());

        fake.Answer = "{\"exceptionEncountered\":false}";
        // The report is sent as a JSON string body; deserializing it restores the embedded quotes,
        // so the client escapes them on the way out.
        await api.ErrorForSupport_POSTAsync("a \"report\"");
        Assert.Equal(HttpMethod.Post, fake.Request.Method);
        Assert.Equal("a \"report\"", JsonConvert.DeserializeObject<string>(fake.Body));

        fake.Status = HttpStatusCode.Forbidden;
        fake.Answer = "no";
        // A non-success status makes the client throw ApiException carrying the numeric code
        // instead of returning a value.
        var ex = await Assert.ThrowsAsync<ApiException>(() => api.DeleteMyAccount_GETAsync(3));
        Assert.Equal(403, ex.StatusCode);
    }

    [Fact]
    public async Task Auth_reads_the_user_from_the_token_claims()
    {
        var auth = new Auth(Auth.AppContext.MOBILE_TELBEVEX, Directory.CreateTempSubdirectory().FullName, false, null);
        // The call must report success before userFromClaims is read; the email claim comes back
        // equal to the sign-in name passed here.
        Assert.True(await auth.ConnectToAzure(false, "jane.doe@example.test"));
        var u = auth.userFromClaims;
        Assert.Equal(("jane.doe@example.test", "Jane", "Doe"), (u.email_str, u.given_name, u.family_name));
        // oid only has to be present, while the issuer must equal AuthB2C.Authority.
        Assert.False(string.IsNullOrEmpty(u.oid));
        Assert.Equal(AuthB2C.Authority, u.iss);
    }
}
