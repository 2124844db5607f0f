/*
 * Wraps a single Date system attribute as a nullable due date and uses it for the object's display
 * text. The attribute list is built on first read and cached, and SysAttIdx.DueDate (0) indexes
 * it.
 */
using System;
using System.Collections.Generic;


namespace Telbevex.Base.Objects
{
    public class ProjectPlan : Obj
    {
        public override ObjTypes A { get { return ObjTypes.ProjectPlan; } }   

        public int activity_id { get; set; }
        public int parent_id { get; set; }
        
        /// <summary>
        /// Returns null when the attribute has no DataRec; otherwise it returns whatever vDate
        /// gives.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                var dummy = SystemAtts[(int)SysAttIdx.DueDate].DataRec;
                if (dummy == null)
                    return null;
                return dummy.vDate();
            }
        }

        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1441, B = (int)this.A, C = DataAtt.DataTypes.Date, D = "Due Date", E = DataAtt.Category.System });

                }
                return _SystemAtts;
            }
        }

        /// <summary>
        /// Formats the date with the current culture's long date pattern and returns "No due date"
        /// when there is none. DueDate is read twice, but each read only indexes the cached list.
        /// </summary>
        public override string ToString()
        {
            if (DueDate != null)
                return DueDate.Value.ToLongDateString();
            else
                return "No due date";
        }

        public enum SysAttIdx { DueDate }
    }
}
