/*
 * Assigns integer codes to the object kinds the system stores, then adds alias names that reuse
 * codes already given, so several names map to one value.
 */
namespace Telbevex.Base.Objects
{
    public enum ObjTypes
    {
        Root = 500,

        Client = 600,
        Asset = 504,
        Project = 601,
        Team = 607,
        User = 503,

        DataAtt = 501,
        DADXObj = 502,

        ActivityInstance = 611,
        ActivityRuleset = 612,
        ActivityTemplate = 610,

        BlobFile = 615,
        DbConnInfo = 613,
        Folder = 606,
        WorkPackage = 616,

        UserAccessEvent = 620,
        UserDrivenEvent = 614,

        ProjectPlan = 623,


        Dashboard = 626,
        FormattedOutput = 627,

        RelParentUserExtended = 628,
        PayloadReceipt = 630,

        RelActivityInstanceUserCategoryExtended = 631,
        UserQualification = 632,
        DeviceRegistration = 633,
        UserQualificationType = 634,

        PivotTree = 617,
        PivotTreeLevel = 619,
        PivotTreeLevelScope = 618,

        PivotTreeSavedScope = 624,
        PivotTreeSavedReport = 629,
         WBSSettings=642,
         /// <summary>
         /// Aliases from here down reuse earlier values; casting a code back yields just one of the
         /// names, and a switch can't list an alias beside the member it copies.
         /// </summary>
         Activity = ActivityInstance,
         ACTIVITY = ActivityInstance,
         ACTIVITYTEMPLATE = ActivityTemplate,
         ACTIVITY_USERDRIVENEVENT = UserDrivenEvent,
         EXO_XOBJECT = DADXObj,
         EXO_PROJECT = Project,
         EXO_DIRECTORY = Folder,
         SimObject_Object = DADXObj,
         SensorStandard = ActivityRuleset,
         /// <summary>
         /// AssetGroup takes Client's 600, not Asset's 504.
         /// </summary>
         AssetGroup = Client,
         Document = BlobFile,
    }
}
