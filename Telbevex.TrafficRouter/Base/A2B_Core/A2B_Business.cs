/*
 * Converts a router-side team options object into the base TeamOptions type. Each list present in
 * the source is rebuilt element by element: email subscriptions go through the shared A2B_Obj and
 * A2B_Rel converters, and the team object is converted on its own.
 */
using Telbevex.Base;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Telbevex.Base.Objects;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
    public static class A2B_Business
    {
        /// <summary>
        /// The argument itself is not null-checked. A source list that is null leaves the matching
        /// output member as the constructor set it.
        /// </summary>
        public static Telbevex.Base.Business.TeamOptions Go(Telbevex.TrafficRouter.BaseCore.Telbevex_Base_Business_TeamOptions a)
        {
            var output = new Telbevex.Base.Business.TeamOptions();


            if (a.PivotTrees != null)
            {
                output.PivotTrees = new List<Telbevex.Base.CompositeObjects.Tuples.Tuple2_IntString>();
                foreach (var pi in a.PivotTrees)
                {
                    // Item1 is unwrapped with Value, so every pivot entry must carry a first item.
                    output.PivotTrees.Add(new Telbevex.Base.CompositeObjects.Tuples.Tuple2_IntString(pi.Item1.Value, pi.Item2));
                }
            }
            if (a.EmailSubs != null)
            {
                output.EmailSubs = new List<Telbevex.Base.CompositeObjects.Tuples.Tuple2_UserRel_Email_Parent_User>();
                foreach (var ei in a.EmailSubs)
                {
                    var bem = ei.Item1;
                    var bemrel = ei.Item2;

                    var piem = A2B_Core.A2B_Obj.Go(bem);
                    var piemrel = A2B_Core.A2B_Rel.Go(bemrel);

                    output.EmailSubs.Add(new Telbevex.Base.CompositeObjects.Tuples.Tuple2_UserRel_Email_Parent_User(piem, piemrel));
                }
            }
            if (a.TeamAE != null)
            {
                output.teamAE = A2B_Obj.Go(a.TeamAE);
            }

            return output;
        }
    }
}
