/*
 * Defines two system attributes, a numeric value named BitwiseEmailFlags and a string category.
 * SysAttId gives their ids and SysAttIdx their positions in the cached list.
 */
using System;
using System.Collections.Generic;


namespace Telbevex.Base.Objects
{
    public class RelParentUserExtended : Obj
    {
        /// <summary>
        /// SystemAtts repeats these ids as literals (1521 and 1522) instead of reading this enum,
        /// so any change must be made in both places.
        /// </summary>
        public enum SysAttId
        {
            BitwiseEmailFlags = 1521,
            CategoryTag = 1522,
        }

        /// <summary>
        /// Index 1 is named Category while the matching id member is CategoryTag; both refer to the
        /// second list entry.
        /// </summary>
        public enum SysAttIdx
        {
            BitwiseEmailFlags = 0,
            Category = 1,
        }

        public override ObjTypes A { get { return ObjTypes.RelParentUserExtended; } }


        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1521, B = (int)this.A, C = DataAtt.DataTypes.Numeric, D = "BitwiseEmailFlags", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1522, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Category", E = DataAtt.Category.System });

                }
                return _SystemAtts;
            }
        }
    }
}
