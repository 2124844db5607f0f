/*
 * Holds app-wide enumerations and role checks. TelbevexRoles gives each role a number plus alias
 * names that share those numbers, and the access helpers split roles into project-level and
 * team-level sets.
 */
using Telbevex;

namespace Telbevex.Base
{
	public static class TelbevexConstants
	{
		public enum TelbevexAppComponent
		{
			App_Desktop = 1,
			App_Mobile = 2,
			App_Admin = 3
		}

		/// <summary>
		/// The numbers are not in declaration order, and aliases such as VTL and Test_Planner share
		/// TLA's value, so any check on a role treats all its aliases alike.
		/// </summary>
		public enum TelbevexRoles
		{
			None = 0,
			RequestAccess = 4,
			TLA = 6,
			TL = 2,
			TM = 3,
			TV = 9, //Team View only role
			PCA = 5,
			PC = 1,
			PE = 7,
			PV = 8, //Project View only role
			undefined = None,
			Test_Manager = TM,
			Team_Leader = TL,
			Test_Planner = TLA,
			Administrator = PCA,
			VTL = TLA,
			CA = PCA,
			ADMIN = PC,
			COORD = PE,
			M = PV,
		}

		/// <summary>
		/// Aliases match by value, so ADMIN, CA, Administrator, COORD and M also return true; None
		/// and RequestAccess belong neither to this set nor to HasTeamAccess.
		/// </summary>
		public static bool HasProjectAccess(TelbevexRoles role)
		{
			switch (role)
			{
				case TelbevexRoles.PC:
				case TelbevexRoles.PCA:
				case TelbevexRoles.PE:
				case TelbevexRoles.PV:
					return true;
				default:
					return false;
			}
		}
		public static bool HasTeamAccess(TelbevexRoles role)
		{
			if (role == TelbevexRoles.TL || role == TelbevexRoles.TM || role == TelbevexRoles.TLA || role == TelbevexRoles.TV)
				return true;
			else
				return false;
		}

		public static string Delim1 = "!@d@!";
		public static string Delim2 = "!@e@!";

	}

	/// <summary>
	/// Independent on/off switches for each app area, all false until set.
	/// </summary>
	public class DebugConstants
	{
		public bool Desktop_GridLayout { get; set; }
		public bool Desktop_TempTableUpDown { get; set; }

		public bool Mobile_ActivityDetails { get; set; }
		public bool Mobile_Adhocs { get; set; }
		public bool Mobile_Blobs { get; set; }
		public bool Mobile_BrowsePivot { get; set; }
		public bool Mobile_DataAtt { get; set; }
		public bool Mobile_Dashboard { get; set; }
		public bool Mobile_DownloadActivities { get; set; }
		public bool Mobile_UserDrivenEvents { get; set; }
		public bool Mobile_Search { get; set; }
		public bool Mobile_SelectTeam { get; set; }
		public bool Mobile_SQLite { get; set; }
		public bool Mobile_Uploads { get; set; }
		public bool Authentication { get; set; }
	}
}
