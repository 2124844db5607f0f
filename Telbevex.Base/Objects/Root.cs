/*
 * Describes the root object: its state, held in the base B as RootStates, and seven string system
 * attributes for version values. AttIdx names only positions 0, 1, 2 and 6. The attribute list is
 * built once on first read and reused afterwards.
 */
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base.Objects
{
    public class Root : Obj
    {
        public enum RootStates
        {
            Normal = 0,
            UnderMaintenance = 1
        }

        /// <summary>
        /// Positions 3 to 5, whose entries are labelled "Not used", have no member here. Those
        /// entries keep their place, so MinDesktopVersion_Beta stays at index 6 (id 1147).
        /// </summary>
        public enum AttIdx
        {
            RootVersion = 0,
            MinDesktopVersion_Prod = 1,
            MinMobileVersion = 2,
            MinDesktopVersion_Beta = 6,
        }

        public Root() { }
        public override ObjTypes A => ObjTypes.Root;  

        /// <summary>
        /// The base integer is cast both ways: 0 reads as Normal and 1 as UnderMaintenance, while
        /// any other value has no name.
        /// </summary>
        public virtual new RootStates B { get { return (RootStates)base.B; } set { base.B = (int)value; } }

        /// <summary>
        /// Ids 1141 to 1147 follow list position, so each id equals 1141 plus the AttIdx value. For
        /// example, MinMobileVersion (2) is 1143.
        /// </summary>
        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1141, B = (int)A, C = DataAtt.DataTypes.String, D = "RootVersion", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1142, B = (int)A, C = DataAtt.DataTypes.String, D = "MinDesktopVersion (Prod)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1143, B = (int)A, C = DataAtt.DataTypes.String, D = "MinMobileVersion", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1144, B = (int)A, C = DataAtt.DataTypes.String, D = "Not used", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1145, B = (int)A, C = DataAtt.DataTypes.String, D = "Not used", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1146, B = (int)A, C = DataAtt.DataTypes.String, D = "Not used", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1147, B = (int)A, C = DataAtt.DataTypes.String, D = "MinDesktopVersion (Beta)", E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }
    }
}
