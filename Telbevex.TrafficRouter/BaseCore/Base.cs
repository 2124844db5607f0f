using System.CodeDom.Compiler;

namespace Telbevex.TrafficRouter.BaseCore {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_Notifications_PendingAccessRequest {
        
        [Newtonsoft.Json.JsonPropertyAttribute("relId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RelId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("requestingUserId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RequestingUserId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("requestingUserName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RequestingUserName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("requestingUserEmail", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RequestingUserEmail { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("parentId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ParentId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("parentName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParentName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("parentType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ParentType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("currentStatus", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CurrentStatus { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("currentRole", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CurrentRole { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("message", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Message { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("clientName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClientName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("assetName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AssetName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("projectName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProjectName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("teamName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TeamName { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.0.7.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_List_XObj {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_External_XObj> Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_NotificationPreferencesResponse {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Notifications_NotificationPreferencesResponse Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_Notifications_NotificationPreferencesResponse {
        
        [Newtonsoft.Json.JsonPropertyAttribute("preferences", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_Notifications_NotificationPreferenceItem> Preferences { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_Notifications_NotificationPreferenceItem {
        
        [Newtonsoft.Json.JsonPropertyAttribute("notificationType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NotificationType { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("displayName", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayName { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("description", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Description { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("isEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsEnabled { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_NotificationStatusResponse {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Notifications_NotificationStatusResponse Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_Notifications_NotificationStatusResponse {
        
        [Newtonsoft.Json.JsonPropertyAttribute("isEnabled", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsEnabled { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("isConfigured", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsConfigured { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("configurationMessage", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfigurationMessage { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.0.7.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_PivotNode_VM {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_ViewModels_Pivot_PivotNode_VM Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_QueryResults {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_DataResults_SpreadsheetQuery_QueryResults Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_RespondToAccessRequestResponse {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Notifications_RespondToAccessRequestResponse Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_Notifications_RespondToAccessRequestResponse {
        
        [Newtonsoft.Json.JsonPropertyAttribute("success", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? Success { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("errorMessage", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ErrorMessage { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("newStatus", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NewStatus { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("newRole", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NewRole { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class RespondToAccessRequestRequest {
        
        [Newtonsoft.Json.JsonPropertyAttribute("untrusted_user_id", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int untrusted_user_id { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("relId", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int RelId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("newStatus", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NewStatus { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("newRole", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NewRole { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.0.7.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_SimObjectWrapper {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_CompositeObjects_SimObjectWrapper Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.0.7.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_TrafficRouterCallInfo_TeamOptions {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Business_TeamOptions Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.0.7.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple2_UserRel_Email_Parent_User {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_User Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel_Email_Parent_User Item2 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple3_ClientAssetProject_DbConnInfo_DbConnInfo {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_CompositeObjects_ClientAssetProject Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_DbConnInfo Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_DbConnInfo Item3 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple3_IntIntInt {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item3 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple3_IntIntString {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Item3 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple3_IntStringString {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Item3 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple3_StringActivityRulesetActivityTemplate {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityRuleset Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_ActivityTemplate Item3 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple3_TeamRel_Client_TeamRel_Project_Team {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Team Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel_Client_Team Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Rel_Rel_Project_Team Item3 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.0.7.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_PivotNode_VM_PivotNode_VM {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_ViewModels_Pivot_PivotNode_VM Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_ViewModels_Pivot_PivotNode_VM Item3 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_Root_ListCAPTU {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_TrafficRouterCallInfo Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_Root Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IList<Telbevex_Base_CompositeObjects_ClientAssetProjectTeamUser> Item3 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_CompositeObjects_Tuples_Tuple4_DataAttIntIntInt {
        
        [Newtonsoft.Json.JsonPropertyAttribute("item1", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public Telbevex_Base_Objects_DataAtt Item1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item2", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item2 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item3", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item3 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("item4", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Item4 { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.7.1.0 (NJsonSchema v11.6.1.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class Telbevex_Base_DataResults_ActivityStateTimelineRow {
        
        [Newtonsoft.Json.JsonPropertyAttribute("snapshotDate", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? SnapshotDate { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("state", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? State { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("activityCount", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ActivityCount { get; set; }
    
    }
}
