/*
 * Settings shared by a tree of GenericNode_VM nodes: a result limit (default 200), refreshing
 * children on expand (default on), and the root node.
 */
namespace Telbevex.Base.ViewModels
{
    public abstract class GenericCore_VM : Base_VM
    {
        public bool LoadAllChildren { get; set; }

        public int maxNodeResults { get; set; } = 200;

        public bool RefreshChildrenOnEveryExpandNode { get; set; } = true;

        public GenericNode_VM TreeRoot_DataNode { get; set; }


        public virtual void DataContextChanged(object sender)
        {
            
        }

    }
}
