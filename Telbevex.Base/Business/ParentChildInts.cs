/*
 * A tree node with an int id and an optional child list; From_ids turns a flat id list into a
 * single chain where each id is the only child of the one before it.
 */
namespace Telbevex.Base.Business
{
    public class ParentChildInts
    {
        public int id { get; set; }
        public List<ParentChildInts>? children { get; set; }
        public ParentChildInts() { }
        public ParentChildInts(int id)
        {
            this.id = id;
        }
        /// <summary>
        /// Returns null for a null or empty list; [3, 7, 9] yields 3 → 7 → 9, and the last node's
        /// children stay null.
        /// </summary>
        public static ParentChildInts? From_ids(List<int>? ids)
        {
            if (ids == null || ids.Count == 0)
                return (null);
            ParentChildInts? retVal = null;
            ParentChildInts? child = null;
            foreach (var item in ids)
            {
                if (retVal == null)
                {
                    retVal = new ParentChildInts(item);
                    child = retVal;
                }
                else
                {
                    child.children = new List<ParentChildInts>();
                    child.children.Add(new ParentChildInts(item));
                    child = child.children[0];
                }
            }
            return (retVal);
        }
    }
}
