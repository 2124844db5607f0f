/*
 * Models typed links between objects. The Rel base class carries integer fields and a RelTypes
 * value in rtA. Each subclass fixes rtA to one RelTypes constant by overriding only its getter, so
 * the concrete class decides the link's type. RelFromType maps a RelTypes value to its class and
 * throws for any value it does not list. RelFromParentChildTypes maps a pair of ObjTypes to a
 * class and returns null for pairs it does not know. Rel_Temp keeps rtA freely writable, and
 * Rel_ActivityRuleset_Teams reads and writes rtB as a set of flags.
 */
using System;
using Telbevex.Base.Objects;

namespace Telbevex.Base.Rel
{

    #region specific Rel classes

    /// <summary>
    /// Every class in this region only overrides the rtA getter with a fixed constant. The setter
    /// is still inherited from Rel, so assigning rtA on one of these instances writes the base
    /// property, but reading it keeps returning the constant.
    /// </summary>
    public class Rel_Root_Attribute : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Root_Attribute; } }
    }
    public class Rel_Root_Client : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Root_Client; } }
    }

    public class Rel_Root_TeamExternal : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Root_TeamExternal; } }
    }

    public class Rel_Client_Asset : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Client_Asset; } }
    }
    public class Rel_Asset_Project : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Asset_Project; } }
    }

    public class Rel_Project_Attribute : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Project_Attribute; } }
    }
    public class Rel_Project_DbConnInfo : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Project_DbConnInfo; } }
    }
    public class Rel_Team_ActivityAttribute : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Team_ActivityAttribute; } }
    }


    public class Rel_User_BlobFile : Rel
    {
        public override RelTypes rtA { get { return RelTypes.User_BlobFile; } }
    }


    public class Rel_WorkPackage_ActivityInstance : Rel
    {
        public override RelTypes rtA { get { return RelTypes.WorkPackage_ActivityInstance; } }
    }

    public class Rel_WorkPackage_Dependency : Rel
    {
        public override RelTypes rtA { get { return RelTypes.WorkPackage_Dependency; } }
    }

    /// <summary>
    /// RelFromParentChildTypes returns this class for both a Project parent and a Team parent, so
    /// the link type alone does not tell which kind of parent it joins.
    /// </summary>
    public class Rel_Parent_WBSSettings : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Parent_WBSSettings; } }
    }

    /// <summary>
    /// RelFromParentChildTypes returns this class for any Project, Team or Folder parent with a
    /// Folder or WorkPackage child, which includes folders nested inside folders.
    /// </summary>
    public class Rel_WBSViewFolders : Rel
    {
        public override RelTypes rtA { get { return RelTypes.WBSViewFolders; } }
    }

    public class Rel_ActivityRuleset_ActivityInstance : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ActivityRuleset_ActivityInstance; } }
    }

    public class Rel_ActivityRuleset_ActivityTemplate : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ActivityRuleset_ActivityTemplate; } }
    }

    public class Rel_ActivityTemplate_Attribute : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ActivityTemplate_Attribute; } }
    }

    public class Rel_Attribute_BlobFile : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Attribute_BlobFile; } }
    }

    /// <summary>
    /// RelFromParentChildTypes returns this class for a Project parent with a DataAtt child, not
    /// Rel_Project_Attribute.
    /// </summary>
    public class Rel_Project_ActivityAttribute : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Project_ActivityAttribute; } }
    }
    /// <summary>
    /// RelFromParentChildTypes returns this class for a Project parent with an ActivityRuleset
    /// child.
    /// </summary>
    public class Rel_Project_ActivityRuleset : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Project_ActivityRuleset; } }
    }

    public class Rel_Project_ChangeSet : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Project_ChangeSet; } }
    }

    public class Rel_Project_LogoBlobFile : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Project_LogoBlobFile; } }
    }

    /// <summary>
    /// RelFromParentChildTypes picks this class or Rel_Team_PivotTree depending on whether the
    /// PivotTree's parent is a Project or a Team.
    /// </summary>
    public class Rel_Project_PivotTree : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Project_PivotTree; } }
    }

    public class Rel_PivotTree_PivotTreeLevel : Rel
    {
        public override RelTypes rtA { get { return RelTypes.PivotTree_PivotTreeLevel; } }
    }

    public class Rel_PivotTreeLevel_PivotTreeLevelScope : Rel
    {
        public override RelTypes rtA { get { return RelTypes.PivotTreeLevel_PivotTreeLevelScope; } }
    }

    public class Rel_PivotTree_SavedScope : Rel
    {
        public override RelTypes rtA { get { return RelTypes.PivotTree_SavedScope; } }
    }
    public class Rel_Team_PivotTree : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Team_PivotTree; } }
    }

    public class Rel_SavedScope_Dashboard : Rel
    {
        public override RelTypes rtA { get { return RelTypes.SavedScope_Dashboard; } }
    }


    public class Rel_Team_ActivityRuleset : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Team_ActivityRuleset; } }
    }

    public class Rel_ChangeSet_ChangeSetItem : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ChangeSet_ChangeSetItem; } }
    }

    public class Rel_Email_Parent_Attrib : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Email_Parent_Attrib; } }
    }

    public class Rel_Team_ChangeSet : Rel
    {
        public override RelTypes rtA { get { return RelTypes.Team_ChangeSet; } }
    }
    public class Rel_ExternalActivity_ChangeSet : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ExternalActivity_ChangeSet; } }
    }

    public class Rel_User_ChangeSet : Rel
    {
        public override RelTypes rtA { get { return RelTypes.User_ChangeSet; } }
    }

    public class Rel_UserDrivenEvent_BlobFile : Rel
    {
        public override RelTypes rtA { get { return RelTypes.UserDrivenEvent_BlobFile; } }
    }

    public class Rel_RulesetViewFolders : Rel
    {
        public override RelTypes rtA { get { return RelTypes.RulesetViewFolders; } }
    }
    public class Rel_ReportsViewFolders : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ReportsViewFolders; } }
    }
   
    public class Rel_ScopesViewFolders : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ScopesViewFolders; } }
    }

    public class Rel_PayloadReceipt_UserDrivenEvent : Rel
    {
        public override RelTypes rtA { get { return RelTypes.PayloadReceipt_UserDrivenEvent; } }
    }

    public class Rel_PivotTree_UserDrivenEvent : Rel
    {
        public override RelTypes rtA { get { return RelTypes.PivotTree_UserDrivenEvent; } }
    }

    public class Rel_ActivityRuleset_UserDrivenEvent : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ActivityRuleset_UserDrivenEvent; } }
    }

    public class Rel_User_UserQualification : Rel
    {
        public override RelTypes rtA { get { return RelTypes.User_UserQualification; } }
    }

    public class Rel_UserQualification_BlobFile : Rel
    {
        public override RelTypes rtA { get { return RelTypes.UserQualification_BlobFile; } }
    }

    public class Rel_User_DeviceRegistration : Rel
    {
        public override RelTypes rtA { get { return RelTypes.User_DeviceRegistration; } }
    }
    public class Rel_ActivityRuleset_UserQualificationType : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ActivityRuleset_UserQualificationType; } }
    }
    public class Rel_ActivityInstance_BlobFile : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ActivityInstance_BlobFile; } }
    }

    /// <summary>
    /// Unlike the other subclasses, this one overrides both accessors as an auto-property, so rtA
    /// holds whatever type the caller assigns. RelFromType has no case that creates it, so it must
    /// be built with new and given its type directly.
    /// </summary>
    public class Rel_Temp : Rel
    {
        public override RelTypes rtA { get; set; }
    }

    #endregion

    /// <summary>
    /// Base class for every link. Its properties are plain auto-properties with no checks, and a
    /// new instance from new or from either factory has all its int fields at 0.
    /// </summary>
    public class Rel
    {
        public int id { get; set; }
        public int idP { get; set; }
        public int idC { get; set; }
        /// <summary>
        /// Virtual so that subclasses can pin the type. On a plain Rel or a Rel_Temp it holds
        /// whatever was last assigned, or default(RelTypes) if nothing was.
        /// </summary>
        public virtual RelTypes rtA { get; set; }
        /// <summary>
        /// Rel_ActivityRuleset_Teams hides this property with an enRequiredActions view that reads
        /// and writes this same int, so flags set there show up here as their combined integer.
        /// </summary>
        public int rtB { get; set; }
        public int rtC { get; set; }
        public int Seq { get; set; }

        /// <summary>
        /// Maps a RelTypes value to a fresh instance of the matching subclass, using one switch
        /// case per supported value. For the classes defined in this file, the new object's rtA
        /// reports the type that was asked for. The id fields, rtB, rtC and Seq stay at 0 for the
        /// caller to fill.
        /// </summary>
        public static Rel RelFromType(RelTypes type)
        {
            // Starts as null, but every case assigns it and the default case throws, so the method
            // never returns null.
            Rel r = null;
            switch (type)
            {
                // Cases are loosely grouped by the first object kind in the name. Their order has
                // no effect, because C# allows each enum value in only one case label.
                case RelTypes.Root_Attribute:
                    r = new Rel_Root_Attribute();
                    break;
                case RelTypes.Root_Client:
                    r = new Rel_Root_Client();
                    break;
                case RelTypes.Root_TeamExternal:
                    r = new Rel_Root_TeamExternal();
                    break;
                case RelTypes.Root_User:
                    r = new Rel_Root_User();
                    break;

                case RelTypes.Client_Asset:
                    r = new Rel_Client_Asset();
                    break;
                case RelTypes.Client_Team:
                    r = new Rel_Client_Team();
                    break;
                case RelTypes.Asset_Project:
                    r = new Rel_Asset_Project();
                    break;

                case RelTypes.Project_Attribute:
                    r = new Rel_Project_Attribute();
                    break;
                case RelTypes.Project_DbConnInfo:
                    r = new Rel_Project_DbConnInfo();
                    break;
                case RelTypes.Project_Team:
                    r = new Rel_Project_Team();
                    break;
                case RelTypes.Project_User:
                    r = new Rel_Project_User();
                    break;

                case RelTypes.Team_ActivityAttribute:
                    r = new Rel_Team_ActivityAttribute();
                    break;
                case RelTypes.Team_User:
                    r = new Rel_Team_User();
                    break;

                case RelTypes.User_BlobFile:
                    r = new Rel_User_BlobFile();
                    break;
                case RelTypes.User_DeviceRegistration:
                    r = new Rel_User_DeviceRegistration();
                    break;
                case RelTypes.User_UserQualification:
                    r = new Rel_User_UserQualification();
                    break;
                case RelTypes.Project_PivotTree:
                    r = new Rel_Project_PivotTree();
                    break;
                case RelTypes.PivotTree_PivotTreeLevel:
                    r = new Rel_PivotTree_PivotTreeLevel();
                    break;

                case RelTypes.PivotTreeLevel_PivotTreeLevelScope:
                    r = new Rel_PivotTreeLevel_PivotTreeLevelScope();
                    break;

                case RelTypes.PivotTreeLevelScope_ExternalObj:
                    r = new Rel_PivotTreeLevelScope_ExternalObj();
                    break;

                case RelTypes.Team_PivotTree:
                    r = new Rel_Team_PivotTree();
                    break;

                case RelTypes.PivotTree_SavedScope:
                    r = new Rel_PivotTree_SavedScope();
                    break;


                case RelTypes.SavedScope_Dashboard:
                    r = new Rel_SavedScope_Dashboard();
                    break;

                // The braces around this case and a few later ones only open a block scope. They
                // behave exactly like the unbraced cases.
                case RelTypes.Parent_WBSSettings:
                    {
                        r = new Rel_Parent_WBSSettings();
                    }
                    break;
                case RelTypes.WBSViewFolders:
                    {
                        r = new Rel_WBSViewFolders();
                    }
                    break;

                case RelTypes.WorkPackage_ActivityInstance:
                    {
                        r = new Rel_WorkPackage_ActivityInstance();
                    }
                    break;

                case RelTypes.WorkPackage_Dependency:
                    {
                        r = new Rel_WorkPackage_Dependency();
                    }
                    break;

                case RelTypes.Attribute_BlobFile:
                    r = new Rel_Attribute_BlobFile();
                    break;
                case RelTypes.Attribute_ExternalAttribute:
                    r = new Rel_Attribute_ExternalAttribute();
                    break;
                case RelTypes.Attribute_ExternalObject:
                    r = new Rel_Attribute_ExternalObject();
                    break;

                case RelTypes.Email_Parent_Attrib:
                    r = new Rel_Email_Parent_Attrib();
                    break;
                case RelTypes.Email_Parent_User:
                    r = new Rel_Email_Parent_User();
                    break;

                case RelTypes.Project_ActivityAttribute:
                    r = new Rel_Project_ActivityAttribute();
                    break;
                case RelTypes.Project_ChangeSet:
                    r = new Rel_Project_ChangeSet();
                    break;

                case RelTypes.Project_ActivityRuleset:
                    r = new Rel_Project_ActivityRuleset();
                    break;
                case RelTypes.Team_ActivityRuleset:
                    r = new Rel_Team_ActivityRuleset();
                    break;

                case RelTypes.Project_LogoBlobFile:
                    r = new Rel_Project_LogoBlobFile();
                    break;
                case RelTypes.ChangeSet_ChangeSetItem:
                    r = new Rel_ChangeSet_ChangeSetItem();
                    break;
                case RelTypes.Team_ActivityInstance:
                    r = new Rel_Team_ActivityInstance();
                    break;
                case RelTypes.Team_ChangeSet:
                    r = new Rel_Team_ChangeSet();
                    break;
                case RelTypes.ExternalActivity_ChangeSet:
                    r = new Rel_ExternalActivity_ChangeSet();
                    break;
                case RelTypes.User_ChangeSet:
                    r = new Rel_User_ChangeSet();
                    break;

                case RelTypes.ActivityInstance_ExternalObj:
                    r = new Rel_ActivityInstance_ExternalObj();
                    break;
                case RelTypes.ActivityInstance_UserDrivenEvent:
                    r = new Rel_ActivityInstance_UserDrivenEvent();
                    break;
                case RelTypes.ActivityInstance_BlobFile:
                    r = new Rel_ActivityInstance_BlobFile();
                    break;
                case RelTypes.ActivityInstance_UserCategory:
                    r = new Rel_ActivityInstance_UserCategory();
                    break;
                case RelTypes.ActivityRuleset_ActivityInstance:
                    r = new Rel_ActivityRuleset_ActivityInstance();
                    break;
                case RelTypes.ActivityRuleset_ActivityTemplate:
                    r = new Rel_ActivityRuleset_ActivityTemplate();
                    break;
                case RelTypes.ActivityRuleset_AppliesToExternalObj:
                    r = new Rel_ActivityRuleset_AppliesToExternalObj();
                    break;
                // This case creates the class that exposes rtB as flags. Its rtB starts at 0,
                // which reads back as enRequiredActions.None.
                case RelTypes.ActivityRuleset_Teams:
                    r = new Rel_ActivityRuleset_Teams();
                    break;
                case RelTypes.ActivityTemplate_Attribute:
                    r = new Rel_ActivityTemplate_Attribute();
                    break;

                case RelTypes.User_ActivityInstance:
                    r = new Rel_User_ActivityInstance();
                    break;

                case RelTypes.UserDrivenEvent_BlobFile:
                    r = new Rel_UserDrivenEvent_BlobFile();
                    break;

                case RelTypes.UserQualification_BlobFile:
                    r = new Rel_UserQualification_BlobFile();
                    break;

                case RelTypes.RulesetViewFolders:
                    {
                        r = new Rel_RulesetViewFolders();
                    }
                    break;

                case RelTypes.ReportsViewFolders:
                    {
                        r = new Rel_ReportsViewFolders();
                    }
                    break;

                case RelTypes.ScopesViewFolders:
                    {
                        r = new Rel_ScopesViewFolders();
                    }
                    break;

                case RelTypes.PayloadReceipt_UserDrivenEvent:
                    r = new Rel_PayloadReceipt_UserDrivenEvent();
                    break;

                case RelTypes.PivotTree_UserDrivenEvent:
                    r = new Rel_PivotTree_UserDrivenEvent();
                    break;

                case RelTypes.ActivityRuleset_UserQualificationType:
                    r = new Rel_ActivityRuleset_UserQualificationType();
                    break;
                case RelTypes.ActivityRuleset_UserDrivenEvent:
                    r = new Rel_ActivityRuleset_UserDrivenEvent();
                    break;
                // Any RelTypes value without a case ends here, including an integer cast to
                // RelTypes that matches no member. In that case the message shows the number
                // instead of a name. A newly added subclass needs its own case above, or
                // RelFromType will throw for its type.
                default:
                    throw new InvalidOperationException("Unable to return a new Rel. Invalid type. "+type);
            }

            return r;
        }


        /// <summary>
        /// Picks a link class from the parent and child object kinds. It tests known pairs in order
        /// and returns the first match, or null when none matches, so callers must check for null;
        /// unlike RelFromType it never throws. Example: (Team, PivotTree) gives Rel_Team_PivotTree,
        /// while (Team, DataAtt) gives null.
        /// </summary>
        public static Rel RelFromParentChildTypes(ObjTypes parent, ObjTypes child)
        {
            Rel relationship = null;

            if ((parent == ObjTypes.Project) && (child == ObjTypes.DataAtt))
            {
                relationship = new Rel_Project_ActivityAttribute();
            }
            else if ((parent == ObjTypes.Project) && (child == ObjTypes.ActivityRuleset))
            {
                relationship = new Rel_Project_ActivityRuleset();
            }
            else if ((parent == ObjTypes.Project) && (child == ObjTypes.PivotTree))
            {
                relationship = new Rel_Project_PivotTree();
            }
            else if ((parent == ObjTypes.Team) && (child == ObjTypes.PivotTree))
            {
                relationship = new Rel_Team_PivotTree();
            }
            else if ((parent == ObjTypes.Project) && (child == ObjTypes.WBSSettings))
            {
                // Project and Team parents share one WBS settings class, so this branch and the
                // next produce the same type.
                relationship = new Rel_Parent_WBSSettings();
            } else if((parent == ObjTypes.Team) && (child == ObjTypes.WBSSettings))
            {
                relationship = new Rel_Parent_WBSSettings();
            } else if ((parent == ObjTypes.Project || parent == ObjTypes.Team || parent == ObjTypes.Folder) && (child == ObjTypes.Folder || child == ObjTypes.WorkPackage))
            {
                // This test covers six pairs at once: three parent kinds times two child kinds.
                // None of those pairs overlap the earlier tests, so moving it would not change any
                // result.
                relationship = new Rel_WBSViewFolders();
            }

            // Still null here when no branch matched.
            return relationship;

        }
    }

    #region Child Required User Actions for the type of Team in the RulesetByTeam_VM relationship
    /// <summary>
    /// A link class whose rtB is exposed as an enRequiredActions flag set rather than a raw int.
    /// </summary>
    public class Rel_ActivityRuleset_Teams : Rel
    {
        /// <summary>
        /// Only two real bits exist, 1 and 2. Required and ActivityRequired are other names for
        /// ForCompletion, and Approval_Required is another name for ForChecking. A stored 3 means
        /// both bits are set, and ToString may show any of the names that share a value.
        /// </summary>
        [Flags]
        public enum enRequiredActions : int
        {
            None = 0,
            ForCompletion = 1,
            ForChecking = 2,
            Required = ForCompletion,
            ActivityRequired = ForCompletion,
            Approval_Required = ForChecking,
        }

        public override RelTypes rtA { get { return RelTypes.ActivityRuleset_Teams; } }
        /// <summary>
        /// The new modifier hides Rel.rtB instead of overriding it. The typed view therefore
        /// applies only when the variable's static type is this class; through a Rel reference, rtB
        /// is the plain int. Both views share one stored value, so setting ForCompletion |
        /// ForChecking here makes the base rtB 3.
        /// </summary>
        public virtual new enRequiredActions rtB { get { return (enRequiredActions)base.rtB; } set { base.rtB = (int)value; } }
    }        
    #endregion

    /// <summary>
    /// RelFromType creates this class and the next one like those in the region above; each only
    /// pins rtA.
    /// </summary>
    public class Rel_ActivityInstance_UserCategory : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ActivityInstance_UserCategory; } }
    }

    public class Rel_ActivityInstance_UserDrivenEvent : Rel
    {
        public override RelTypes rtA { get { return RelTypes.ActivityInstance_UserDrivenEvent; } }
    }


}
