// Stands in for the Telbevex master server and the activity-engine (AE) server, which can't be had here: the data
// both of them serve, read at start from a plain JSON file (data.json) in the wire DTOs' shapes. What the calls
// change (new users, team requests, uploaded change sets, support reports) is kept in memory, not written back.
global using Newtonsoft.Json;
global using Telbevex.TrafficRouter.BaseCore;
global using ActDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Objects_ActivityInstance;
global using AttDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Objects_DataAtt;
global using CallInfoDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_TrafficRouterCallInfo;
global using FileDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Objects_BlobFile;
global using ObjDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Objects_Obj;
global using ObjTypesDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Objects_ObjTypes;
global using RelDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Rel_Rel;
global using XObjDto = Telbevex.TrafficRouter.BaseCore.Telbevex_Base_External_XObj;
global using RelTypes = Telbevex.Base.Rel.RelTypes;
global using Roles = Telbevex.Base.TelbevexConstants.TelbevexRoles;

namespace Telbevex.Server
{
    /// <summary>A pivot tree: its activities are grouped by the values of these instance attributes, one level each.</summary>
    public class PivotTreeRecord { public int Id; public string D; public List<int> Levels = new(); }

    /// <summary>A DAD asset with what the AE server knows around it: containment, position, layer, connection points, reference files.</summary>
    public class SimObj { public XObjDto Obj; public int Parent; public string GeoCoords; public int Layer_id; public string Layer_Name; public List<int> ConnPnts = new(), RefFiles = new(); }

    /// <summary>A team's sign-off of one data attribute of an activity.</summary>
    public class Signoff : Telbevex_Base_ViewModels_DataSignoff_VM { public int Activity_id; }

    /// <summary>An error an HTTP status answers (the clients throw ApiException on it).</summary>
    public class Refusal : Exception { public int Status; public Refusal(int status, string message) : base(message) { Status = status; } }

    public partial class Store
    {
        public Telbevex_Base_Objects_Root Root;
        public List<Telbevex_Base_Objects_Client> Clients = new();
        public List<Telbevex_Base_Objects_Asset> Assets = new();
        public List<Telbevex_Base_Objects_Project> Projects = new();
        public List<Telbevex_Base_Objects_Team> Teams = new(), AeTeams = new();
        public List<Telbevex_Base_Objects_User> Users = new();
        public List<RelDto> Rels = new();
        public List<PivotTreeRecord> PivotTrees = new();
        public List<Telbevex_Base_Objects_ActivityTemplate> Templates = new();
        public List<ActDto> Activities = new();
        public List<Signoff> Signoffs = new();
        public List<SimObj> SimObjs = new();
        public List<Telbevex_Base_External_XHighLevelConn> Block = new();
        public List<Telbevex_Base_External_XLowLevelConn> Wiring = new();
        public List<FileDto> Files = new();

        /// <summary>ErrorForSupport's reports and the logged project accesses, newest last.</summary>
        public List<string> Reports = new(), Accesses = new();
        int lastId = 10000, lastTransaction;

        public static Store Load(string path)
        {
            var s = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
            foreach (var o in new ObjDto[] { s.Root }.Concat(s.Clients).Concat(s.Assets).Concat(s.Projects).Concat(s.Teams).Concat(s.AeTeams).Concat(s.Users))
                Fill(o.Id, o.SystemAtts);
            foreach (var f in s.Files)
            {
                Fill(f.Id, f.SystemAtts);
                SetAtt(f, 1101, (long)f.Id);
                SetAtt(f, 1102, (long)(f.Contents?.Length ?? 0));
            }
            foreach (var t in s.Templates) Fill(t.Id, t.TemplateAtts);
            foreach (var a in s.Activities)
            {
                Fill(a.Id, a.InstanceAtts);
                foreach (var e in a.UserDrivenEvents ??= new List<Telbevex_Base_Objects_UserDrivenEvent>())
                {
                    Fill(e.Id, e.SystemAtts);
                    e.Files = e.Files?.Select(f => s.FileMeta(f.Id ?? 0)).ToList();
                }
                foreach (var x in a.Assignments ?? new List<Telbevex_Base_CompositeObjects_ActivityAssignmentAndPlan>())
                    x.Assignment.Seq ??= 0;
            }
            foreach (var x in s.SimObjs.Select(so => so.Obj))
            {
                Fill(x.Id, x.SystemAtts);
                Fill(x.Id, x.SummaryAtts);
                x.B ??= 0; x.C ??= 0; x.E ??= 0; x.Project ??= 0;
            }
            foreach (var r in s.Rels) { r.RtB ??= 0; r.RtC ??= 0; r.Seq ??= 0; }
            return s;
        }

        /// <summary>The attributes as the app reads them: type code DataAtt, and each value naming its attribute (also its record id, as sign-offs name it) and owner.</summary>
        static void Fill(int? owner, IList<AttDto> atts)
        {
            foreach (var a in atts ?? new List<AttDto>())
            {
                a.A = (ObjTypesDto)501;
                if (a.DataRec != null) { a.DataRec.IdA = a.Id; a.DataRec.IdD ??= a.Id; a.DataRec.IdO = owner; a.DataRec.Dt ??= a.C ?? 1; }
                Fill(a.Id, a.SystemAtts);
            }
        }

        int NextId() => ++lastId;

        static T Copy<T>(object o) => o == null ? default : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(o));

        static string Value(IEnumerable<AttDto> atts, int id) => atts?.FirstOrDefault(a => a.Id == id)?.DataRec?.V?.ToString();

        static void SetAtt(ObjDto o, int id, object v)
        {
            o.SystemAtts ??= new List<AttDto>();
            var att = o.SystemAtts.FirstOrDefault(a => a.Id == id);
            if (att == null) o.SystemAtts.Add(att = new AttDto { A = (ObjTypesDto)501, Id = id });
            att.DataRec = new Telbevex_Base_Objects_DataRec { IdA = id, IdO = o.Id, Dt = v is string ? 1 : 3, V = v };
        }

        static CallInfoDto Info(string caller, int result = 0) => new CallInfoDto
        {
            Caller = caller, Elapsed = 0, ExceptionEncountered = false, Result_int = result, Result_str = "",
            Msgs = new List<string>(), Result_ints = new List<int>(), Timestamps = new List<Telbevex_Base_CompositeObjects_Tuples_Tuple2_DoubleString>(),
        };

        IEnumerable<RelDto> RelsOf(RelTypes type) => Rels.Where(r => (int?)r.RtA == (int)type);

        static T Find<T>(IEnumerable<T> list, Func<T, bool> match, string what) => list.FirstOrDefault(match) ?? throw new Refusal(404, what + " not found.");

        Telbevex_Base_Objects_User UserById(int id) => Find(Users, u => u.Id == id, $"User {id}");

        /// <summary>A file's metadata, without its bytes.</summary>
        FileDto FileMeta(int id)
        {
            var f = Copy<FileDto>(Find(Files, x => x.Id == id, $"File {id}"));
            f.Contents = null;
            return f;
        }
    }
}
