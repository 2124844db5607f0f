/*
 * Converts the BaseCore JSON models (alias tr) into Telbevex.Base domain objects. Every typed Go
 * overload funnels through the private field overload. That overload builds the object from its
 * type code with Obj.ObjFromType, fills B to E and id, and merges the system attributes through
 * CopyAtts. Null numbers are read as 0. The typed overload then casts the result and sets its own
 * fields. A null model, a null type code or a null from ObjFromType yields null all the way up.
 */
using System.Collections.Generic;
using System.Linq;
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using tr = Telbevex.TrafficRouter.BaseCore;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class A2B_Obj
    {
        /// <summary>
        /// The domain object for the type code A (Obj.ObjFromType), with B..E, id and the values of its system attributes.
        /// </summary>
        public static Obj Go(tr.Telbevex_Base_Objects_Obj a)
        {
            return a == null ? null : Go(a.A, a.B, a.C, a.D, a.E, a.Id, a.SystemAtts);
        }

        /// <summary>
        /// Takes the fields one by one so that the ActivityRuleset and ActivityInstance overloads,
        /// which cast B or C to int? first, can use it too.
        /// </summary>
        private static Obj Go(tr.Telbevex_Base_Objects_ObjTypes? a, int? b, int? c, string d, int? e, int? id, IList<tr.Telbevex_Base_Objects_DataAtt> systemAtts)
        {
            if (a == null) return null;

            // The class comes from the type code alone, and the typed overloads then cast to the
            // class they expect. A code that maps to another class therefore throws
            // InvalidCastException at that cast.
            Obj o = Obj.ObjFromType((ObjTypes)a.Value);
            if (o == null) return null;

            // Example: B null and C 4 give B 0 and C 4, while the string D stays null when absent.
            o.B = b ?? 0;
            o.C = c ?? 0;
            o.D = d;
            o.E = e ?? 0;
            o.id = id ?? 0;
            CopyAtts(o, systemAtts, DataAtt.Category.System);

            return o;
        }

        public static User Go(tr.Telbevex_Base_Objects_User a) => (User)Go((tr.Telbevex_Base_Objects_Obj)a);
        public static Team Go(tr.Telbevex_Base_Objects_Team a) => (Team)Go((tr.Telbevex_Base_Objects_Obj)a);
        public static Root Go(tr.Telbevex_Base_Objects_Root a) => (Root)Go((tr.Telbevex_Base_Objects_Obj)a);
        public static DbConnInfo Go(tr.Telbevex_Base_Objects_DbConnInfo a) => (DbConnInfo)Go((tr.Telbevex_Base_Objects_Obj)a);
        public static ProjectPlan Go(tr.Telbevex_Base_Objects_ProjectPlan a) => (ProjectPlan)Go((tr.Telbevex_Base_Objects_Obj)a);
        public static UserAccessEvent Go(tr.Telbevex_Base_Objects_UserAccessEvent a) => (UserAccessEvent)Go((tr.Telbevex_Base_Objects_Obj)a);

        public static ActivityTemplate Go(tr.Telbevex_Base_Objects_ActivityTemplate a)
        {
            var o = (ActivityTemplate)Go((tr.Telbevex_Base_Objects_Obj)a);
            if (o != null) o.TemplateAtts = Go(a.TemplateAtts);
            return o;
        }

        public static BlobFile Go(tr.Telbevex_Base_Objects_BlobFile a)
        {
            var o = (BlobFile)Go((tr.Telbevex_Base_Objects_Obj)a);
            if (o != null) o.Contents = a.Contents;
            return o;
        }

        public static UserDrivenEvent Go(tr.Telbevex_Base_Objects_UserDrivenEvent a)
        {
            var o = (UserDrivenEvent)Go((tr.Telbevex_Base_Objects_Obj)a);
            // When a is null, Go(Obj) has already returned null, so this return also keeps a's
            // fields below from being read.
            if (o == null) return null;

            o.DateLastModifiedTicks = a.DateLastModifiedTicks ?? 0;
            o.Files = a.Files?.Select(Go).ToList();
            o.Team = a.Team;
            o.User = a.User;

            return o;
        }

        public static ActivityRuleset Go(tr.Telbevex_Base_Objects_ActivityRuleset a)
        {
            return a == null ? null : (ActivityRuleset)Go(a.A, (int?)a.B, a.C, a.D, a.E, a.Id, a.SystemAtts);
        }

        /// <summary>
        /// The instance with its attributes, dates and history; its assignments are converted by A2B_Composite.
        /// </summary>
        public static ActivityInstance Go(tr.Telbevex_Base_Objects_ActivityInstance a)
        {
            var o = a == null ? null : (ActivityInstance)Go(a.A, (int?)a.B, (int?)a.C, a.D, a.E, a.Id, a.SystemAtts);
            if (o == null) return null;

            o.InstanceAtts = Go(a.InstanceAtts);
            o.Execution_teamTelbevex_id = a.Execution_teamTelbevex_id;
            o.LastUserDrivenEvent_id = a.LastUserDrivenEvent_id ?? 0;
            o.LastModifiedDateTicks = a.LastModifiedDateTicks;
            o.DueDate_planned = a.DueDate_planned;
            o.FinishDate_planned = a.FinishDate_planned;
            o.FinishDate_actual = a.FinishDate_actual;
            o.StartDate_planned = a.StartDate_planned;
            o.UserDrivenEvents = a.UserDrivenEvents?.Select(Go).ToList();

            return o;
        }

        public static DataAtt Go(tr.Telbevex_Base_Objects_DataAtt a)
        {
            var o = (DataAtt)Go((tr.Telbevex_Base_Objects_Obj)a);
            if (o != null) o.DataRec = Go(a.DataRec);
            return o;
        }

        public static List<DataAtt> Go(IList<tr.Telbevex_Base_Objects_DataAtt> a)
        {
            return a?.Select(Go).ToList();
        }

        public static DataRec Go(tr.Telbevex_Base_Objects_DataRec a)
        {
            // Example: IdA 12 with IdD, IdO and Dt all null gives DataRec(12, 0, 0, (DataTypes)0,
            // V).
            return a == null ? null : new DataRec(a.IdA ?? 0, a.IdD ?? 0, a.IdO ?? 0, (DataAtt.DataTypes)(a.Dt ?? 0), a.V);
        }

        /// <summary>
        /// Puts the attributes into the object's list for the category (an XObj's summary attributes for ExternalSummary,
        /// else the system attributes): an attribute the object already lists by id takes the value, another one is added.
        /// </summary>
        public static void CopyAtts(Obj o, IList<tr.Telbevex_Base_Objects_DataAtt> a, DataAtt.Category category)
        {
            if (o == null || a == null) return;

            // ExternalSummary on an object that is not an XObj falls back to the system
            // attributes, as every other category does.
            List<DataAtt> atts = (category == DataAtt.Category.ExternalSummary && o is XObj x) ? x.SummaryAtts : o.SystemAtts;
            foreach (var att in a.Select(Go))
            {
                if (att == null) continue;

                // Matching is by id alone, and converted ids default to 0. So two attributes with
                // null ids both come out as id 0: the first is added and the second only replaces
                // its DataRec.
                var existing = atts.Find(v => v.id == att.id);
                // A match keeps the existing attribute and takes just the incoming DataRec; the
                // rest of the incoming attribute is dropped.
                if (existing == null) atts.Add(att);
                else existing.DataRec = att.DataRec;
            }
        }
    }
}
