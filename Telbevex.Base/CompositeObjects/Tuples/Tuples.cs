using Telbevex.Base.DataResults.SpreadsheetQuery;
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.Sim;
using Telbevex.Base.PivotData;
using Telbevex.Base.Rel;
using Telbevex.Base.ViewModels.Pivot;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.CompositeObjects.Tuples
{
    #region Tuple2

    /// <summary>
    /// Tuple(bool,int)
    /// </summary>
    public class Tuple2_BoolInt : Tuple<bool, int>
    {
        /// <summary>
        /// Tuple (bool,int) constructor
        /// </summary>
        public Tuple2_BoolInt(bool item1, int item2) : base(item1, item2)
        {
        }
    }

    /// <summary>
    /// Tuple(bool,string)
    /// </summary>
    public class Tuple2_BoolString : Tuple<bool, string>
    {
        /// <summary>
        /// Tuple (bool,string) constructor
        /// </summary>
        public Tuple2_BoolString(bool item1, string item2) : base(item1, item2)
        {
        }
    }
    /// <summary>
    /// Tuple(double,string)
    /// </summary>
    public class Tuple2_DoubleString : Tuple<double, string>
    {
        /// <summary>
        /// Tuple (double,string) constructor
        /// </summary>
        public Tuple2_DoubleString(double item1, string item2) : base(item1, item2) { }
        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Formats as value, space, colon, space, text. For example, 2.5 and "km" give "2.5 :
            // km". The double is formatted with the current culture, so the same value can come
            // out as "2,5 : km" where the comma is the decimal separator. Anything that parses
            // this string back has to use the same culture. A null Item2 is rendered as empty
            // text, giving "2.5 : " with a trailing space.
            return $"{Item1} : {Item2}";
        }
    }
    /// <summary>
    /// Tuple(int,Enumerable(ActivityInstance))
    /// </summary>
    public class Tuple2_IntIEnumerableActivityInstance : Tuple<int, IEnumerable<ActivityInstance>>
    {
        /// <summary>
        /// Tuple (int,IEnumerable<ActivityInstance>) constructor
        /// </summary>
        public Tuple2_IntIEnumerableActivityInstance(int item1, IEnumerable<ActivityInstance> item2) : base(item1, item2)
        {
        }
    }
    /// <summary>
    /// Tuple(int,Obj)
    /// </summary>
    public class Tuple2_IntObj : Tuple<int, Obj>
    {
        /// <summary>
        /// Tuple (int,Obj) constructor
        /// </summary>
        public Tuple2_IntObj(int item1, Obj item2) : base(item1, item2) { }
    }
    /// <summary>
    /// Tuple(int,string)
    /// </summary>
    public class Tuple2_IntString : Tuple<int, string>
    {
        /// <summary>
        /// Tuple (int,String) constructor
        /// </summary>
        public Tuple2_IntString(int item1, string item2) : base(item1, item2) { }

        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString()
        {
            // Uses the same "value : text" layout as the double and string tuple, so the two print
            // alike. For example, 3 and "open" give "3 : open". A null Item2 is rendered as empty
            // text, giving "3 : " with a trailing space, not the word null.
            return $"{Item1} : {Item2}";
        }
    }
    /// <summary>
    /// Tuple(int,XObj)
    /// </summary>
    public class Tuple2_IntXObj : Tuple<int, XObj>
    {
        /// <summary>
        /// Tuple (int,xObj) constructor
        /// </summary>
        public Tuple2_IntXObj(int item1, XObj item2) : base(item1, item2)
        {
        }
    }
    /// <summary>
    /// Tuple(List(ActivityInstance),int)
    /// </summary>
    public class Tuple2_ListActivityInstanceInt : Tuple<List<ActivityInstance>, int>
    {
        /// <summary>
        /// Tuple (List(ActivityInstance),int) constructor
        /// </summary>
        public Tuple2_ListActivityInstanceInt(List<ActivityInstance> item1, int item2) : base(item1, item2)
        {
        }
    }
    /// <summary>
    /// Tuple(List(External Attribute Row),Pivot Event Status)
    /// </summary>
    public class Tuple2_ListExternalAttributeRowPivotEs : Tuple<List<ExternalAttributeRow>, PivotEs>
    {
        /// <summary>
        /// Tuple (List(External Attribute Row),Pivot Event Status) constructor
        /// </summary>
        public Tuple2_ListExternalAttributeRowPivotEs(List<ExternalAttributeRow> item1, PivotEs item2) : base(item1, item2)
        {
        }
    }
    /// <summary>
    /// Tuple(string,string)
    /// </summary>
    public class Tuple2_StringString : Tuple<string, string>
    {
        /// <summary>
        /// Tuple (string,string) constructor
        /// </summary>
        public Tuple2_StringString(string item1, string item2) : base(item1, item2)
        {
        }
    }
    /// <summary>
    /// Tuple(User,Rel_Email_Parent_User)
    /// </summary>
    public class Tuple2_UserRel_Email_Parent_User : Tuple<User, Rel_Email_Parent_User>
    {
        /// <summary>
        /// Tuple (User,Rel_Email_Parent_User) constructor
        /// </summary>
        public Tuple2_UserRel_Email_Parent_User(User item1, Rel_Email_Parent_User item2) : base(item1, item2)
        {
        }
    }
    /// <summary>
    /// Tuple(TrafficRouterCallInfo,List(Obj))
    /// </summary>
    public class Tuple2_TrafficRouterCallInfo_List_Obj : Tuple<TrafficRouterCallInfo, List<Obj>>
    {
        /// <summary>
        /// Tuple (TrafficRouterCallInfo,List(Obj)) constructor
        /// </summary>
        public Tuple2_TrafficRouterCallInfo_List_Obj(TrafficRouterCallInfo item1, List<Obj> item2) : base(item1, item2) { }
    }
    /// <summary>
    /// Tuple(TrafficRouterCallInfo,Obj)
    /// </summary>
    public class Tuple2_TrafficRouterCallInfo_Obj : Tuple<TrafficRouterCallInfo, Obj>
    {
        /// <summary>
        /// Tuple (TrafficRouterCallInfo,Obj) constructor
        /// </summary>
        public Tuple2_TrafficRouterCallInfo_Obj(TrafficRouterCallInfo item1, Obj item2) : base(item1, item2) { }
    }
    /// <summary>
    /// Tuple(TrafficRouterCallInfo,List(Tier1))
    /// </summary>
    public class Tuple2_TrafficRouterCallInfo_List_Tier1 : Tuple<TrafficRouterCallInfo, List<Tier1>>
    {
        /// <summary>
        /// Tuple (TrafficRouterCallInfo,List(Tier1)) constructor
        /// </summary>
        public Tuple2_TrafficRouterCallInfo_List_Tier1(TrafficRouterCallInfo item1, List<Tier1> item2) : base(item1, item2) { }
    }

    #endregion

    #region Tuple3

    /// <summary>
    /// Tuple(ClientAssetProject,DbConnInfo,DbConnInfo)
    /// </summary>
    public class Tuple3_ClientAssetProject_DbConnInfo_DbConnInfo : Tuple<ClientAssetProject, DbConnInfo, DbConnInfo>
    {
        /// <summary>
        /// Tuple (ClientAssetProject,DbConnInfo,DbConnInfo) constructor
        /// </summary>
        public Tuple3_ClientAssetProject_DbConnInfo_DbConnInfo(ClientAssetProject item1, DbConnInfo item2, DbConnInfo item3) : base(item1, item2, item3)
        {
        }
    }
    /// <summary>
    /// Tuple(int,int,int)
    /// </summary>
    public class Tuple3_IntIntInt : Tuple<int, int, int>
    {
        /// <summary>
        /// Tuple (int,int,int) constructor
        /// </summary>
        public Tuple3_IntIntInt(int item1, int item2, int item3) : base(item1, item2, item3) { }
    }
    /// <summary>
    /// Tuple(int,int,string)
    /// </summary>
    public class Tuple3_IntIntString : Tuple<int, int, string>
    {
        /// <summary>
        /// Tuple (int,int,string) constructor
        /// </summary>
        public Tuple3_IntIntString(int item1, int item2, string item3) : base(item1, item2, item3) { }
    }
    /// <summary>
    /// Tuple(int,string,string)
    /// </summary>
    public class Tuple3_IntStringString : Tuple<int, string, string>
    {
        /// <summary>
        /// Tuple (int,string,string) constructor
        /// </summary>
        public Tuple3_IntStringString(int item1, string item2, string item3) : base(item1, item2, item3) { }
    }
    /// <summary>
    /// Tuple(string,ActivityRuleset,ActivityTemplate)
    /// </summary>
    public class Tuple3_StringActivityRulesetActivityTemplate : Tuple<string, ActivityRuleset, ActivityTemplate>
    {
        /// <summary>
        /// Tuple (string,ActivityRuleset,ActivityTemplate) constructor
        /// </summary>
        public Tuple3_StringActivityRulesetActivityTemplate(string item1, ActivityRuleset item2, ActivityTemplate item3) : base(item1, item2, item3) { }
    }
    /// <summary>
    /// Tuple(Team,Rel_Client_Team,_Project_Team)
    /// </summary>
    public class Tuple3_TeamRel_Client_TeamRel_Project_Team : Tuple<Team, Rel_Client_Team, Rel_Project_Team>
    {
        /// <summary>
        /// Tuple (Team,Rel_Client_Team,_Project_Team) constructor
        /// </summary>
        public Tuple3_TeamRel_Client_TeamRel_Project_Team(Team item1, Rel_Client_Team item2, Rel_Project_Team item3) : base(item1, item2, item3) { }
    }
    /// <summary>
    /// Tuple (Root, TrafficRouterCallInfo, List(ClientAssetProjectTeamUser))
    /// </summary>
    public class Tuple3_TrafficRouterCallInfo_Root_ListCAPTU : Tuple<TrafficRouterCallInfo, Root, List<ClientAssetProjectTeamUser>>
    {
        /// <summary>
        /// Tuple (Root, TrafficRouterCallInfo, List(ClientAssetProjectTeamUser)) constructor
        /// </summary>
        public Tuple3_TrafficRouterCallInfo_Root_ListCAPTU(TrafficRouterCallInfo item1, Root item2, List<ClientAssetProjectTeamUser> item3) : base(item1, item2, item3)
        {
        }
        /// <summary>
        /// removed delegate and unserializable data from classes and tuples before converting to json.
        /// </summary>
        public void CleanBeforeJson()
        {
            // A null list returns at once and an empty list leaves the loop with nothing to do, so
            // calling this on a tuple built without members is allowed. Item1 and Item2 are never
            // touched here, so whatever they hold reaches the JSON step as it is.
            if (Item3 == null) return;
            // The list must keep the same entries while this loop runs, because List<T>
            // enumeration throws InvalidOperationException if entries are added or removed during
            // it. That includes anything the cleanup calls below might do to this same list.
            foreach (var item in Item3)
            {
                // Each of the four members is checked on its own, so an entry with no client still
                // has its asset, project and team cleaned. Only these four members of an entry are
                // cleaned; any other members it has are left as they are.
                item.client?.CleanBeforeJson();
                // Skipped without error when this entry has no asset. The calls for the other
                // members still run.
                item.asset?.CleanBeforeJson();
                // Skipped without error when this entry has no project. The calls for the other
                // members still run.
                item.project?.CleanBeforeJson();
                // Skipped without error when this entry has no team. The calls for the other
                // members still run.
                item.team?.CleanBeforeJson();
            }
        }
    }
    /// <summary>
    /// Tuple(TrafficRouterCallInfo,ActivityRuleset)
    /// </summary>
    public class Tuple2_TrafficRouterCallInfoActivityRuleset : Tuple<TrafficRouterCallInfo, ActivityRuleset>
    {
        /// <summary>
        /// Tuple (TrafficRouterCallInfo,ActivityRuleset) constructor
        /// </summary>
        public Tuple2_TrafficRouterCallInfoActivityRuleset(TrafficRouterCallInfo item1, ActivityRuleset item2) : base(item1, item2) { }
    }
    /// <summary>
    /// Tuple(TrafficRouterCallInfo,QueryResults)
    /// </summary>
    public class Tuple2_TrafficRouterCallInfo_QueryResults : Tuple<TrafficRouterCallInfo, QueryResults>
    {
        /// <summary>
        /// Tuple (TrafficRouterCallInfo,QueryResults) constructor
        /// </summary>
        public Tuple2_TrafficRouterCallInfo_QueryResults(TrafficRouterCallInfo item1, QueryResults item2) : base(item1, item2) { }
    }
    /// <summary>
    /// Tuple(TrafficRouterCallInfo,PivotNode_VM)
    /// </summary>
    public class Tuple2_TrafficRouterCallInfo_PivotNode_VM : Tuple<TrafficRouterCallInfo, PivotNode_VM>
    {
        /// <summary>
        /// Tuple (TrafficRouterCallInfo,PivotNode_VM) constructor
        /// </summary>
        public Tuple2_TrafficRouterCallInfo_PivotNode_VM(TrafficRouterCallInfo item1, PivotNode_VM item2) : base(item1, item2) { }
    }
    /// <summary>
    /// Tuple(TrafficRouterCallInfo,PivotNode_VM,PivotNode_VM)
    /// </summary>
    public class Tuple3_TrafficRouterCallInfo_PivotNode_VM_PivotNode_VM : Tuple<TrafficRouterCallInfo, PivotNode_VM, PivotNode_VM>
    {
        /// <summary>
        /// Tuple (TrafficRouterCallInfo,PivotNode_VM,PivotNode_VM) constructor
        /// </summary>
        public Tuple3_TrafficRouterCallInfo_PivotNode_VM_PivotNode_VM(TrafficRouterCallInfo item1, PivotNode_VM item2, PivotNode_VM item3) : base(item1, item2, item3) { }
    }
    #endregion

    #region Tuple4

    /// <summary>
    /// Tuple(DataAtt,int,int,int)
    /// </summary>
    public class Tuple4_DataAttIntIntInt : Tuple<DataAtt, int, int, int>
    {
        /// <summary>
        /// Tuple (DataAtt,int,int,int) constructor
        /// </summary>
        public Tuple4_DataAttIntIntInt(DataAtt item1, int item2, int item3, int item4) : base(item1, item2, item3, item4) { }
    }
    /// <summary>
    /// Tuple(int,int,int,int)
    /// </summary>
    public class Tuple4_IntIntIntInt : Tuple<int, int, int, int>
    {
        /// <summary>
        /// Tuple (int,int,int,int) constructor
        /// </summary>
        public Tuple4_IntIntIntInt(int item1, int item2, int item3, int item4) : base(item1, item2, item3, item4) { }
    }
    #endregion

    #region Tuple 5

    /// <summary>
    /// Tuple(Obj,Obj.int,int,int)
    /// </summary>
    public class Tuple5_ObjObjIntIntInt : Tuple<Obj, Obj, int, int, int>
    {
        /// <summary>
        /// Tuple (Obj,Obj,int,int,int) constructor
        /// </summary>
        public Tuple5_ObjObjIntIntInt(Obj item1, Obj item2, int item3, int item4, int item5) : base(item1, item2, item3, item4, item5) { }
    }
    #endregion

}
