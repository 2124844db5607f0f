/*
 * Flat data row describing where an object sits in a hierarchy: text descriptions and hierarchy
 * strings plus layer, parent and view ids.
 */
namespace Telbevex.Base.DataResults.DAD
{
    public class ObjectHierarchyDetails
    {
        public string Description { get; set; }
        public string HierarchyString { get; set; }
        public string HierarchyString_NoView { get; set; }
        public string ids { get; set; }
        public int Layer_id { get; set; }
        public int Parent_id { get; set; }
        public int View_id { get; set; }
    }
}
