/*
 * A settable container for a team with its email subscription tuples and pivot-tree tuples; all
 * are nullable and left unset by the constructor.
 */
using Telbevex.Base.Objects;
using Telbevex.Base.CompositeObjects.Tuples;


namespace Telbevex.Base.Business
{
    public class TeamOptions
    {
        public Team? teamAE { get; set; }
        public List<Tuple2_UserRel_Email_Parent_User>? EmailSubs { get; set; }
        public List<Tuple2_IntString>? PivotTrees { get; set; }
        public TeamOptions() { }
    }
}
