/*
 * A node in a relationship tree that wraps an XObj with its type, location, depth and parent id.
 * It builds a backslash-separated path of display names down the tree. The v13 method follows
 * nested ChildNodes and always takes the first child. The v14 method instead searches a flat
 * collection for the node one level deeper whose idParent is this object's id.
 */
using Telbevex.Base.External;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telbevex.Base.Objects.Sim
{
    public class Relationships_Item
    {
        public XObj xobj { get; private set; }
        public string D => this.xobj == null ? "null" : this.xobj.D;
        public string Location { get; private set; }
        public string Type { get; private set; }
        public ObservableCollection<Relationships_Item> ChildNodes { get; set; }
        public bool HasChildren { get; set; }
        public int Depth { get; set; }
        public string IconName { get; set; }
        public int idParent { get; set; }

        public Relationships_Item(XObj xobj, string type, string location)
        {
            this.xobj = xobj;
            this.Location = location;
            this.Type = type;

            if (xobj != null)
            {
                // The icon is always resolved with the DAD_v13 category, and a null xobj leaves
                // IconName null.
                this.IconName = XObj.GetIconName(DbConnInfo.Category.DAD_v13, xobj.B, xobj.C);
            }
        }

        /// <summary>
        /// Called from making Hierarchy string for Select/Context Flag - DAD v 13 g & g backward compatibility
        /// </summary>
        public string GetHierarchyOfFirstChildNodes_v13(int exitOutAtId)
        {
            string ret = this.D;
            // Reaching the node whose id equals exitOutAtId drops that node and everything below
            // it, and zero disables this cut-off. For example, A \ B \ C with exitOutAtId set to
            // C's id gives "A \ B".
            if ((exitOutAtId != 0) && (this.xobj != null) && (this.xobj.id == exitOutAtId)) { return ""; }

            if (this.ChildNodes != null && this.ChildNodes.Count > 0)
            {
                string childString = this.ChildNodes[0].GetHierarchyOfFirstChildNodes_v13(exitOutAtId);

                if (!string.IsNullOrEmpty(childString)) { ret += " \\ " + childString; }
            }
            return ret;
        }

        public string GetHierarchyOfFirstChildNodes_v14(ObservableCollection<Relationships_Item> items)
        {
            string ret = this.D;
            // Only the first match is followed, so any other children at Depth + 1 are left out of
            // the path.
            Relationships_Item childNode = this.xobj == null ? null : items.FirstOrDefault(x => x.idParent == this.xobj.id && x.Depth == this.Depth + 1);
            if (childNode != null) { ret += " \\ " + childNode.GetHierarchyOfFirstChildNodes_v14(items); }
            return ret;
        }
    }
}
