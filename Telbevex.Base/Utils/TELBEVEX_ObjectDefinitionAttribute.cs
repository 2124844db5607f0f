/*
 * A class-level attribute that tags a class with a caption, an ObjTypes value and one of four
 * ObjInfoIcon icons, all set at construction and read-only after.
 */
using Telbevex.Base.Objects;

namespace Telbevex.Base.Utils
{
    public enum ObjInfoIcon { Search, Graph, Document, Dashboard }

    [AttributeUsage(AttributeTargets.Class)]
    public class TELBEVEX_ObjectDefinitionAttribute : Attribute
    {
        public string Caption { get; }
        public ObjTypes ObjType { get; }
        public ObjInfoIcon Icon { get; }

        public TELBEVEX_ObjectDefinitionAttribute(string caption, ObjTypes objType, ObjInfoIcon icon)
        {
            Caption = caption;
            ObjType = objType;
            Icon = icon;
        }
    }
}
