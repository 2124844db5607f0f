/*
 * Activity template object with an empty system attribute list and a separate, lazily created list
 * of template attributes, plus raise verb and description text.
 */
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
	public class ActivityTemplate : Obj
	{
		protected List<DataAtt> _TemplateAtts;

		public override ObjTypes A => ObjTypes.ActivityTemplate;

		public override List<DataAtt> SystemAtts
		{
            get
            {
				if (_SystemAtts == null)
				{
					_SystemAtts = new List<DataAtt>();

				}
				return _SystemAtts;
			}
		}

		/// <summary>
		/// Created empty on first read; the setter replaces the list, and a null assigned here
		/// becomes a new empty list on the next read.
		/// </summary>
		public virtual List<DataAtt> TemplateAtts
		{
			get
			{
				if (_TemplateAtts == null)
				{
					_TemplateAtts = new List<DataAtt>();
				}
				return _TemplateAtts;
			}
			set { _TemplateAtts = value; }
		}

		#region New Refactored Members

			public string RaiseVerb { get; set; }
			public string RaiseDescription { get; set; }

		#endregion New Refactored Members

		public static string GetIconName()
		{
			return "ic_activity_template_blue.png";
		}

	}

}
