/*
 * Holds connection settings as four string system attributes, which typed properties read back by
 * indexing the cached attribute list with SysAttIdx positions. The inherited integer B is exposed
 * as the Category enum. Sanitize clears the stored values but keeps the attribute definitions,
 * after which each of the four accessor properties returns null.
 */
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base.Objects
{
    public class DbConnInfo : Obj
    {
        /// <summary>
        /// Mobile and MobileTelbevex are aliases, not new values: Mobile equals LorvoTec (1) and
        /// MobileTelbevex equals TelbevexMaster (4), so a stored 4 cannot tell the two names apart.
        /// </summary>
        public enum Category
        {
            Unknown = -1,
            LorvoTec = 1,
            TelbevexMaster = 4,
            DAD_v13 = 3,
            DAD_v14 = 5,
            TelbevexThings = 7,
            Mobile = LorvoTec,
            MobileTelbevex = TelbevexMaster,
        };

        public enum SysAttIdx
        { 
            ServerInternet,
            Database,
            User,
            Pass
        };

        public override ObjTypes A => ObjTypes.DbConnInfo;

        /// <summary>
        /// The value is cast both ways. A stored number with no member, such as 2, reads back as an
        /// unnamed Category value rather than as Unknown.
        /// </summary>
        public virtual Category B { 
            get { return (Category)base.B; }
            set { base.B = (int)value; }
        }

        /// <summary>
        /// The SysAttIdx order must match the Add order in SystemAtts. If either is reordered,
        /// these properties return another attribute's value.
        /// </summary>
        public DataRec ServerInternet { get { return SystemAtts[(int)SysAttIdx.ServerInternet].DataRec; } }
        public DataRec Database { get { return SystemAtts[(int)SysAttIdx.Database].DataRec; } }
        public DataRec User { get { return SystemAtts[(int)SysAttIdx.User].DataRec; } }
        public DataRec Pass { get { return SystemAtts[(int)SysAttIdx.Pass].DataRec; } }

        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1262, B = (int)A, C = DataAtt.DataTypes.String, D = "Server (internet)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1263, B = (int)A, C = DataAtt.DataTypes.String, D = "Database", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1264, B = (int)A, C = DataAtt.DataTypes.String, D = "User", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1265, B = (int)A, C = DataAtt.DataTypes.String, D = "Pass", E = DataAtt.Category.System });

                }
                return _SystemAtts;
            }
        }



        public static string GetIconName() { return "ic_database_blue.png"; }

        /// <summary>
        /// Only the DataRec of each entry is set to null. The list, its ids and its types stay as
        /// they are.
        /// </summary>
        public void Sanitize()
        {
            foreach(var item in this.SystemAtts)
            {
                item.DataRec = null;
            }
        }
    }
}
