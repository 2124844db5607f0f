/*
 * Collects, for one object id, its contained child objects, its links grouped by layer and its
 * tree nodes. The constructor starts every collection empty, so callers can add to them straight
 * away.
 */
using Telbevex.Base.External;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telbevex.Base.Objects.Sim
{
    public class Relationships
    {
        public int Obj_id { get; set; }
        public List<XObj> ContainedChildren { get; set; }
        public ObservableCollection<Relationships_Layer> LayerLinks { get; set; }
        public ObservableCollection<Relationships_Item> TreeNodes { get; set; }

        public Relationships(int obj_id)
        {
            this.Obj_id = obj_id;
            this.ContainedChildren = new List<XObj>();
            this.LayerLinks = new ObservableCollection<Relationships_Layer>();
            this.TreeNodes = new ObservableCollection<Relationships_Item>();
        }
    }
}
