/*
 * A qualification object whose only system attribute is a description. That attribute is built
 * once, then reused, and is read back by position through SysAttIdx.
 */
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
    public class UserQualification : Obj
    {
        public const int ATT_Description = 1581;

        public override ObjTypes A => ObjTypes.UserQualification;

        public string GetDescription()
        {
            return SystemAtts[(int)SysAttIdx.Description].DataRec?.vString();
        }

        #region SystemAtts

        public enum SysAttIdx { Description }

        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();

                    // Takes its id from ATT_Description, so the public constant and this entry
                    // share one value.
                    _SystemAtts.Add(new DataAtt() { id = ATT_Description, B = (int)A, C = DataAtt.DataTypes.String, D = "Description", E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }

        #endregion SystemAtts

        public static string GetIconName()
        {
            return "ic_certificate_blue.png";
        }

        public override string ToString()
        {
            string description = GetDescription();

            // Produces "name: description" when a description exists, otherwise the name alone, or
            // "Unknown" when the name is null. For example, D "Welder" with description "Level 2"
            // gives "Welder: Level 2". An empty description counts as absent.
            if (!string.IsNullOrEmpty(description))
            {
                return D + ": " + description;
            }

            return D ?? "Unknown";
        }
    }
}
