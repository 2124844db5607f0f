/*
 * Gives each kind of link between two object kinds an integer code, most names pairing the two
 * kinds joined. Members are grouped by topic, not by value, so a new code must be checked against
 * the whole list.
 */
namespace Telbevex.Base.Rel
{
    public enum RelTypes
    {
        Attribute_BlobFile = 20,
        Project_ActivityAttribute = 25,
        Project_ActivityRuleset = 27,
        Team_ActivityTemplate = 57,
        Team_ActivityAttribute = 58,
        Team_ActivityRuleset = 59,
        Attribute_ExternalAttribute = 62,
        Attribute_ExternalObject = 71,

        ActivityInstance_ExternalObj = 37,
        ActivityInstance_BlobFile = 80,
        ActivityInstance_UserDrivenEvent = 39,
        ActivityInstance_UserCategory = 75,

        ActivityRuleset_ActivityInstance = 36,
        ActivityRuleset_ActivityTemplate = 29,
        ActivityRuleset_AppliesToExternalObj = 30,
        ActivityRuleset_Teams = 31,
        ActivityRuleset_UserQualificationType = 79,

        ActivityTemplate_Attribute = 26,

        Root_Attribute = 47,
        Root_Client = 15,
        Root_TeamExternal = 16,
        Root_User = 17,

        Client_Asset = 41,
        Client_Team = 7,

        Asset_Project = 6,

        Project_Attribute = 45,
        Project_DbConnInfo = 33,
        Project_User = 9,
        Project_Team = 60,

        Team_User = 2,

        User_BlobFile = 70,
        User_UserQualification = 76,
        User_DeviceRegistration = 78,

        // changeset stuff

        Project_ChangeSet = 10,
        ChangeSet_ChangeSetItem = 14,
        ExternalActivity_ChangeSet = 13,
        Team_ChangeSet = 11,
        User_ChangeSet = 12,
        /// <summary>
        /// WorkPackage_Dependency at 95, with 96 and 97 here, are the highest codes used.
        /// </summary>
        Parent_WBSSettings=96,
        // wbs
        WBSViewFolders=97,
        WorkPackage_ActivityInstance = 53,
        // ruleset

        RulesetViewFolders = 61,

        // scope

        ScopesViewFolders = 66,

        // reports

        ReportsViewFolders = 73,

        // pivot user relations

        Team_PivotTree = 55,
        Project_PivotTree = 28,
        /// <summary>
        /// From Project_PivotTree down to PivotTreeLevelScope_ExternalObj the names follow a chain
        /// from pivot tree to level, scope and external object.
        /// </summary>
        PivotTree_PivotTreeLevel = 32,
        PivotTreeLevel_PivotTreeLevelScope = 51,
        PivotTreeLevelScope_ExternalObj = 52,
        PivotTree_SavedScope = 68,
        SavedScope_Dashboard = 69,
        Email_Parent_Attrib = 65,
        Email_Parent_User = 43,
        /// <summary>
        /// Same value as Email_Parent_User, 43, so a cast back from 43 returns only one of the two
        /// names.
        /// </summary>
        Team_Email_Parents_RecipientUsers = Email_Parent_User,

        Project_LogoBlobFile = 54,
        Team_ActivityInstance=34,
        User_ActivityInstance = 56,

        UserDrivenEvent_BlobFile = 40,
        PayloadReceipt_UserDrivenEvent = 72,

        PivotTree_UserDrivenEvent = 74,
        UserQualification_BlobFile = 77,

        ActivityRuleset_UserDrivenEvent = 81,
        
        /// <summary>
        /// No member uses 98 or above, so a new code there clashes with none here.
        /// </summary>
        WorkPackage_Dependency = 95,
    }
}
