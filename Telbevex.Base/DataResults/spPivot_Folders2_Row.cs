/*
 * A result row that extends Obj with ruleset fields, Seq, a Level number and whether that level is
 * final.
 */
using Telbevex.Base.Objects;

namespace Telbevex.Base.DataResults
{
    public class spPivot_Folders2_Row : Obj
    {
        public int Ruleset_id { get; set; }
        public int Ruleset_b { get; set; }
        public int Seq { get; set; }
        public int Level { get; set; }
        public bool isFinalLevel { get; set; }
    }
}
