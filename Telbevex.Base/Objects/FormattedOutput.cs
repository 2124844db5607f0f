/*
 * Output object whose report kind, a ReportType, is kept in the inherited integer B.
 */
namespace Telbevex.Base.Objects
{
	public class FormattedOutput : Obj
	{
		public enum ReportType
		{
			None = 0,
			Spreadsheet = 1
		}

		public enum OutputType
		{
			None = 0,
			Excel = 1,
		}
		
		public override ObjTypes A
		{
			get { return ObjTypes.FormattedOutput; }
		}

		public virtual ReportType B
		{
			get { return (ReportType)base.B; }
			set { base.B = (int)value; }
		}
	}
}
