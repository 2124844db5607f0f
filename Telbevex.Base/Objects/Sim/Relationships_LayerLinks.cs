/*
 * Groups relationship items under one layer, named by id and name; the constructor starts Items as
 * an empty observable collection, which raises change notifications as items are added.
 */
using System.Collections.ObjectModel;

namespace Telbevex.Base.Objects.Sim {
    public class Relationships_LayerLinks {
        public ObservableCollection<Relationships_Item> Items { get; set; }
        public int Layer_id { get; set; }
        public string Layer_Name { get; set; }
        
        
        public Relationships_LayerLinks(int id, string name) {
            Layer_id = id;
            Layer_Name = name;
            Items = new ObservableCollection<Relationships_Item>();
        }
    }

}
