/*
 * Defines the user-membership relationship shared by the root, a project or a team. Its integer
 * rtB is viewed as an access status and its integer rtC as a role. GetRelTypeForParent maps a
 * parent object type to the matching relationship type. Each subclass turns the stored role and
 * status into initials, a role constant and short and long descriptions. Rel_Root_User returns
 * empty text and None for all of these. The project and team classes switch on exact enum values,
 * so any value that is not a single named member falls to a default. That default is "XX", an
 * empty string or TelbevexRoles.None, depending on the method. GetRoleLongDesc in the project
 * class is the one exception, as it also describes None.
 */
using System;
using Telbevex.Base.Objects;

namespace Telbevex.Base.Rel
{
	public abstract class Rel_Parent_User : Rel
	{
        /// <summary>
        /// NoStatus is -1, which has every bit set, and New is 0. The remaining statuses are single
        /// bits. Although marked Flags, the status descriptions match exact values, so a
        /// combination such as Approved | RequestPending (9) gets an empty description. Each alias
        /// shares the value of the member it names.
        /// </summary>
        [Flags]
        public enum enStatus
        {
            NoStatus = -1,
            New      = 0,
            Approved = 1 << 0,
            Denied   = 1 << 1,
            DeniedAndBlocked = 1 << 2,
            RequestPending = 1 << 3,
            otB_NotRemoved = Approved,
            ACTIVE = Approved,
            ErrorUnknown = NoStatus,
            RequestedAccess = New,
            AccessGranted = Approved,
            AccessDeclined = Denied,
            CodeIsInvalid = DeniedAndBlocked,
            RequestForAccessIsPendingApproval = RequestPending,
        };

        /// <summary>
        /// The bit order does not follow the name order: EditAndApprove is 1, Edit is 2,
        /// EditAndApproveAndConfigure is 4 and ViewOnly is 8. Tester is the same value as Edit. The
        /// role switches compare exact values, so a stored combination such as 3 is treated as
        /// unknown.
        /// </summary>
        public enum enRole
        {
            None = 0,
            Edit = 1 << 1,
            EditAndApprove = 1 << 0,
            EditAndApproveAndConfigure = 1 << 2,
            ViewOnly = 1 << 3,
            Tester = Edit,
        };

        //---------------------------------
        //Relationship features and content
        //---------------------------------
        public virtual enStatus rtB { get { return (enStatus)base.rtB; } set { base.rtB = (int)value; } }
        /// <summary>
        /// Casts base.rtC both ways, so the stored integer is the enRole value. For example,
        /// storing EditAndApproveAndConfigure writes 4.
        /// </summary>
        public virtual enRole rtC { get { return (enRole)base.rtC; } set { base.rtC = (int)value; } }

        /// <summary>
        /// Only Root, Project and Team have a user relationship type. Every other object type
        /// returns null, which callers must check before using the result.
        /// </summary>
        public static RelTypes? GetRelTypeForParent(ObjTypes parent_a)
        {
            switch (parent_a)
            {
                case ObjTypes.Root:
                    return RelTypes.Root_User;

                case ObjTypes.Project:
                    return RelTypes.Project_User;

                case ObjTypes.Team:
                    return RelTypes.Team_User;

                default:
                    break;
            }

            return null;
        }
        //--------------------
        // Extra convenient info
        //--------------------
        public UserAccessEvent LatestUserAccessEvent { get; set; }

        //---------------------------------
        // Member functions (operate on my members only)
        //---------------------------------
        public abstract enRole GetDerivedRole();

        /// <summary>
        /// Each concrete class below supplies these from its own rtB and rtC; the shown project and
        /// team classes map each named enum value to fixed text or a role constant.
        /// </summary>
        public abstract string GetInitials();
        public abstract TelbevexConstants.TelbevexRoles GetRole();
        public abstract string GetRoleDesc();
        public abstract string GetRoleLongDesc();
        public abstract string GetStatusLongDesc();
    }

    /// <summary>
    /// Root membership carries no role information. Every member function here returns None or an
    /// empty string, whatever rtB and rtC hold.
    /// </summary>
    public class Rel_Root_User:Rel_Parent_User
	{
        //-------------------------
        // Relationship functions
        //-------------------------
        public override RelTypes rtA { get { return RelTypes.Root_User; } }

        //---------------------------------
        // Member functions (operate on my members only)
        //---------------------------------
        public override enRole GetDerivedRole()
        {
            return Telbevex.Base.Rel.Rel_Parent_User.enRole.None;
        }

        public override string GetInitials()
        {
            return "";
        }

        public override TelbevexConstants.TelbevexRoles GetRole()
        {
            return TelbevexConstants.TelbevexRoles.None;
        }
        
        public override string GetRoleDesc()
        {
            return "";
        }

        public override string GetRoleLongDesc()
        {
            return "";
        }
        public override string GetStatusLongDesc()
        {
            return "";
        }
    }

    /// <summary>
    /// All role text is derived from rtC, and the status description from rtB. For example, rtC = 4
    /// gives initials "PA", role PCA and "Project Administrator". rtC = 1 gives "PC" and "Project
    /// Controller".
    /// </summary>
    public class Rel_Project_User : Rel_Parent_User
    {
        //-------------------------
        // Relationship functions
        //-------------------------
        public override RelTypes rtA { get { return RelTypes.Project_User; } }

        //---------------------------------
        // Member functions (operate on my members only)
        //---------------------------------
        public override enRole GetDerivedRole()
        {
            // The derived role is the stored role itself. GetRole, GetRoleDesc and GetRoleLongDesc
            // go through this method, so an override of it changes all three.
            return this.rtC;
        }

        public override string GetInitials()
        {
            // Switches on rtC directly rather than on GetDerivedRole, so an override of
            // GetDerivedRole would not change the initials. None and unnamed values give "XX".
            switch (this.rtC)
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.None:
                    break;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApproveAndConfigure:
                    return "PA";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApprove:
                    return "PC";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.Edit:
                    return "PE";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.ViewOnly:
                    return "PV";
                default:
                    break;
            }
            return "XX";
        }

        /// <summary>
        /// Maps each named role to its project-level constant. For example, ViewOnly (8) gives PV.
        /// None and unnamed values return TelbevexRoles.None.
        /// </summary>
        public override TelbevexConstants.TelbevexRoles GetRole()
        {
            switch (this.GetDerivedRole())
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.None:
                    break;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApproveAndConfigure:
                    return TelbevexConstants.TelbevexRoles.PCA;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApprove:
                    return TelbevexConstants.TelbevexRoles.PC;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.Edit:
                    return TelbevexConstants.TelbevexRoles.PE;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.ViewOnly:
                    return TelbevexConstants.TelbevexRoles.PV;
                default:
                    break;
            }
            return TelbevexConstants.TelbevexRoles.None;
        }

        /// <summary>
        /// Unlike GetRoleLongDesc, None gives "XX" here rather than a sentence.
        /// </summary>
        public override string GetRoleDesc()
        {
            switch (this.GetDerivedRole())
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.None:
                    break;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApproveAndConfigure:
                    return "Project Administrator";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApprove:
                    return "Project Controller";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.Edit:
                    return "Project Editor";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.ViewOnly:
                    return "Project Viewer";
                default:
                    break;
            }
            return "XX";
        }

        /// <summary>
        /// Each description builds on the role below it: Administrator is described through
        /// Controller, and Controller through Editor. None has its own text here. Only unnamed
        /// values return an empty string.
        /// </summary>
        public override string GetRoleLongDesc()
        {
            switch (this.GetDerivedRole())
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.None:
                    return "No access to the project.";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApproveAndConfigure:
                    return "Project Controller + ability to fully administer/configure the project.";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApprove:
                    return "Project Editor + ability to approve/reject project activities.";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.Edit:
                    return "For completing and submitting project activities.";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.ViewOnly:
                    return "For viewing and reporting on project activities.";
                default:
                    break;
            }
            return "";
        }

        /// <summary>
        /// Matches rtB exactly. NoStatus (-1) gives the "existing account" text, and combined flag
        /// values give an empty string.
        /// </summary>
        public override string GetStatusLongDesc()
        {
            switch (this.rtB)
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.NoStatus:
                    return "Existing account requiring attention.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.New:
                    return "New account requiring attention.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.Approved:
                    return "Account has been approved for this project.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.Denied:
                    return "Account has been denied access to this project but can request access again.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.DeniedAndBlocked:
                    return "Account has been denied access to this project and is blocked from requesting access again.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.RequestPending:
                    return "Account has requested access to this project and is awaiting a response.";
                default:
                    break;
            }
            return "";
        }
    }

    /// <summary>
    /// Mirrors the project class for team membership: rtC = 2 (Edit) gives "TM", TelbevexRoles.TM
    /// and "Team Member". The status texts are the same, with "team" in place of "project".
    /// </summary>
    public class Rel_Team_User : Rel_Parent_User
    {
        //-------------------------
        // Relationship functions
        //-------------------------
        public override RelTypes rtA { get { return RelTypes.Team_User; } }

        //---------------------------------
        // Member functions (operate on my members only)
        //---------------------------------
        public override enRole GetDerivedRole()
        {
            // Returns the stored rtC unchanged. All four role methods in this class go through it,
            // including GetInitials.
            return this.rtC;
        }

        /// <summary>
        /// Reads the role through GetDerivedRole, unlike the project class, which reads rtC. None
        /// and unnamed values give "XX".
        /// </summary>
        public override string GetInitials()
        {
            switch (this.GetDerivedRole())
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.None:
                    break;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApproveAndConfigure:
                    return "TLA";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApprove:
                    return "TL";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.Edit:
                    return "TM";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.ViewOnly:
                    return "TV";
                default:
                    break;
            }
            return "XX";
        }

        /// <summary>
        /// EditAndApproveAndConfigure (4) maps to TLA and ViewOnly (8) to TV. Anything else
        /// unnamed, and None, returns TelbevexRoles.None.
        /// </summary>
        public override TelbevexConstants.TelbevexRoles GetRole()
        {
            switch (this.GetDerivedRole())
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.None:
                    break;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApproveAndConfigure:
                    return TelbevexConstants.TelbevexRoles.TLA;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApprove:
                    return TelbevexConstants.TelbevexRoles.TL;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.Edit:
                    return TelbevexConstants.TelbevexRoles.TM;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.ViewOnly:
                    return TelbevexConstants.TelbevexRoles.TV;
                default:
                    break;
            }
            return TelbevexConstants.TelbevexRoles.None;
        }

        /// <summary>
        /// Same role order as the project class, with team titles. None and unnamed values give
        /// "XX".
        /// </summary>
        public override string GetRoleDesc()
        {
            switch (this.GetDerivedRole())
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.None:
                    break;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApproveAndConfigure:
                    return "Team Administrator";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApprove:
                    return "Team Leader";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.Edit:
                    return "Team Member";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.ViewOnly:
                    return "Team Viewer";
                default:
                    break;
            }
            return "XX";
        }

        public override string GetRoleLongDesc()
        {
            switch (this.GetDerivedRole())
            {
                // Unlike the project class, None gives an empty string here, just like an unnamed
                // value.
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.None:
                    break;
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApproveAndConfigure:
                    return "Team Leader + ability to fully administer/configure the team.";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.EditAndApprove:
                    return "Team Member + ability to approve/reject activities.";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.Edit:
                    return "Team Viewer + ability to complete/submit activities.";
                case Telbevex.Base.Rel.Rel_Parent_User.enRole.ViewOnly:
                    return "For viewing and reporting on team activities.";
                default:
                    break;
            }
            return "";
        }

        /// <summary>
        /// Exact match on rtB, so, for example, a stored 6 (Denied | DeniedAndBlocked) returns an
        /// empty string.
        /// </summary>
        public override string GetStatusLongDesc()
        {
            switch (this.rtB)
            {
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.NoStatus:
                    return "Existing account requiring attention.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.New:
                    return "New account requiring attention.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.Approved:
                    return "Account has been approved for this team.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.Denied:
                    return "Account has been denied access to this team but can request access again.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.DeniedAndBlocked:
                    return "Account has been denied access to this team and is blocked from requesting access again.";
                case Telbevex.Base.Rel.Rel_Parent_User.enStatus.RequestPending:
                    return "Account has requested access to this team and is awaiting a response.";
                default:
                    break;
            }
            return "";
        }
    }
}
