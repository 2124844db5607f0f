/*
 * Defines the pivot-tree object type. Its category is stored in the integer B of the base class.
 * Its two system attributes, a boolean flag and a long description, are built on first read and
 * then reused from _SystemAtts. It also carries a list of levels and a fixed icon name.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Telbevex.Base.Objects.PivotTree
{
    public class PivotTree : Obj
    {
        public override ObjTypes A => ObjTypes.PivotTree;
        /// <summary>
        /// Casts the stored int on each read, so an int outside the enum comes back as an unnamed
        /// Category value.
        /// </summary>
        virtual new public Category B { get => (Category)(base.B); set => base.B = (int)value; }

        #region SystemAtts

        public enum Category { None = 0, Project = 1, Team = 2 }

        /// <summary>
        /// The order matches the order in which the attributes are added to SystemAtts below.
        /// </summary>
        public enum SysAttIdx
        {
            VisibleToMobileDevice, LongDescription
        }

        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();

                    _SystemAtts.Add(new DataAtt() { id = 1421, B = (int)A, C = DataAtt.DataTypes.Boolean, D = "VisibleToMobileDevice", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt() { id = 1422, B = (int)A, C = DataAtt.DataTypes.String, D = "LongDescription", E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }

        #endregion SystemAtts
        public static string GetIconName()
        {
            return "ic_tree_blue.png";
        }

        public List<PivotTreeLevel> Levels { get; set; }
    }
}
