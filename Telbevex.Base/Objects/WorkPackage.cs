/*
 * A work package object whose Category is held in base B and whose parent's id is stored in base
 * C. Its planned and actual dates, durations, due date and completed-activity count are eight
 * cached system attributes. They are read through properties that index SystemAtts by SysAttIdx,
 * so the add order must match that enum. Each property returns null when its attribute has no data
 * record.
 */
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
    public class WorkPackage : Obj
    {
        public override ObjTypes A => ObjTypes.WorkPackage;

        /// <summary>
        /// Category has no zero member, so a stored 0 reads back as a Category value with no name.
        /// </summary>
        virtual new public Category B { get => (Category)(base.B); set => base.B = (int)value; }
        /// <summary>
        /// Writing Parent_id sets base C directly, so the two always hold the same value.
        /// </summary>
        public int Parent_id { get => (base.C); set => base.C = value; }

        #region SystemAtts

        /// <summary>
        /// Team takes the value 2 because it follows Project = 1.
        /// </summary>
        public enum Category { Project=1, Team}

        public enum SysAttIdx
        {
            StartDate_planned, StartDate_actual, DurationInDays_planned, DurationInDays_actual,
            FinishDate_planned, FinishDate_actual, DueDate_planned, CompletedCount
        }
        public DateTime? StartDate_planned => SystemAtts[(int)SysAttIdx.StartDate_planned].DataRec?.vDate();
        public DateTime? StartDate_actual => SystemAtts[(int)SysAttIdx.StartDate_actual].DataRec?.vDate();
        public double? DurationInDays_planned => SystemAtts[(int)SysAttIdx.DurationInDays_planned].DataRec?.vDouble();
        public double? DurationInDays_actual => SystemAtts[(int)SysAttIdx.DurationInDays_actual].DataRec?.vDouble();
        public DateTime? FinishDate_planned => SystemAtts[(int)SysAttIdx.FinishDate_planned].DataRec?.vDate();
        public DateTime? FinishDate_actual => SystemAtts[(int)SysAttIdx.FinishDate_actual].DataRec?.vDate();
        public DateTime? DueDate_planned => SystemAtts[(int)SysAttIdx.DueDate_planned].DataRec?.vDate();
        /// <summary>
        /// The double is cast to int, which truncates any fraction, so 4.9 becomes 4. A missing
        /// record stays null.
        /// </summary>
        public int? CompletedCount => (int?)SystemAtts[(int)SysAttIdx.CompletedCount].DataRec?.vDouble();

        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();

                    // The ids run from 1061 to 1068 in the same order as SysAttIdx.
                    _SystemAtts.Add(new DataAtt() { id = 1061, B = (int)A, C = DataAtt.DataTypes.Date, D = "Start Date (planned)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1062, B = (int)A, C = DataAtt.DataTypes.Date, D = "Start Date (actual)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1063, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "Duration (planned)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1064, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "Duration (actual)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1065, B = (int)A, C = DataAtt.DataTypes.Date, D = "Finish Date (planned)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1066, B = (int)A, C = DataAtt.DataTypes.Date, D = "Finish Date (actual)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1067, B = (int)A, C = DataAtt.DataTypes.Date, D = "Due Date", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1068, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "Number of Completed Activities", E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }

        #endregion SystemAtts

        public static string GetIconName()
        {
            return "ic_project_blue.png";
        }
    }
}
