/*
 * Groups relationship items under one layer, identified by its id and name. The item collection
 * starts empty and raises change notifications as items are added.
 */
using Telbevex.Base.External;
using System.Collections.ObjectModel;

namespace Telbevex.Base.Objects.Sim
{
    public class Relationships_Layer
    {
        public int Layer_id { get; set; }
        public string Layer_Name { get; set; }
        public ObservableCollection<Relationships_Item> Items { get; set; }

        public Relationships_Layer(int id, string name)
        {
            this.Layer_id = id;
            this.Layer_Name = name;
            this.Items = new ObservableCollection<Relationships_Item>();
        }
    }
}
