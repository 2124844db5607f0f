/*
 * Defines the Asset object type with one string system attribute (id 1181) in a list that is built
 * on first read and then cached, plus fixed icon names for display.
 */
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base.Objects
{
    public class Asset : Obj
    {
        public override ObjTypes A => ObjTypes.Asset;   

        public override List<DataAtt> SystemAtts
        {
            get
            {
                // The list is built only on the first read and kept in _SystemAtts, so later reads
                // and any edits to its entries share one list instance.
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1181, B = (int)A, C = DataAtt.DataTypes.String, D = "Abbreviation", E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }

        public static string GetIconName() 
        { 
            return "ic_pie_blue.png"; 
        }

        #region iOS Specific serialised items

        public override string GetIconFont1()
        {
            return "FolderOutline";
        }

        #endregion
    }
}
