/*
 * A result row that extends Obj with two integers, Ruleset_id and Seq.
 */
using Telbevex.Base.Objects;

namespace Telbevex.Base.DataResults
{
    public class spPivot_Activities2_Row : Obj
    {
        public int Ruleset_id { get; set; }
        public int Seq { get; set; }
    }
}
