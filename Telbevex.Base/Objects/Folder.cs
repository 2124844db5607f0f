/*
 * Folder object whose kind is a Category code kept in the inherited integer B.
 */
using Newtonsoft.Json;

namespace Telbevex.Base.Objects
{
	public class Folder : Obj
	{
		public enum Category
		{
			WBS = 15,
			ProjectControl_ActivityRuleset = 9,
			ProjectControl_Scopes = 11,
			TeamLead_Scopes = 12,
			ProjectControl_Reports = 13,
			TeamLead_Reports = 14
		}

		public Folder()
		{
		}

		public override ObjTypes A
		{
			get { return ObjTypes.Folder; }
		}

		public virtual Category B
		{
			get { return (Category)base.B; }
			set { base.B = (int)value; }
		}

		#region New Refactored Members 
		/// <summary>
		/// The category argument is not read; every folder gets the same icon.
		/// </summary>
		public static string GetIconName(Category b)
		{
			return "ic_folder_blue.png";
		}

		#endregion New Refactored Members
	}
}
