/*
 * Exposes one string system attribute as CategoryTag. SysAttId holds the attribute's id (1541),
 * and SysAttIdx holds its list position (0).
 */
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
    public class RelActivityInstanceUserCategoryExtended : Obj
    {
        public enum SysAttId
        {
            CategoryTag = 1541,
        }

        public enum SysAttIdx
        {
            CategoryTag = 0,
        }

        public override ObjTypes A { get { return ObjTypes.RelActivityInstanceUserCategoryExtended; } }

        /// <summary>
        /// Each ?. step and the final ?? turn a missing entry, DataRec or string value into an
        /// empty string, so callers never receive null.
        /// </summary>
        public string CategoryTag { get { return SystemAtts[(int)SysAttIdx.CategoryTag]?.DataRec?.vString() ?? string.Empty; } }


        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = (int)SysAttId.CategoryTag, B = (int)A, C = DataAtt.DataTypes.String, D = "CategoryTag", E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }
    }
}
