/*
 * Dashboard object with an index enum for its settings; its system attribute list holds one string
 * attribute, IncludedActivityStates, created on first access and cached.
 */
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
	public class Dashboard : Obj
	{
		public enum SysAttIdx
		{
			ParentWhere = 0,
			GroupBy,
			PivotTreeLevel,
			DisplayName_PivotTree,
			DisplayName_PivotTreeNodes,
			IncludedActivityStates
		}

		public override ObjTypes A => ObjTypes.Dashboard;

		public override List<DataAtt> SystemAtts
        {
			get
			{
				if (_SystemAtts == null)
				{
					_SystemAtts = new List<DataAtt>();
					_SystemAtts.Add(new DataAtt { id = 1481, B = (int)A, C = DataAtt.DataTypes.String, D = "IncludedActivityStates", E = DataAtt.Category.System });
				}
				return _SystemAtts;
			}
		}

	}
}
