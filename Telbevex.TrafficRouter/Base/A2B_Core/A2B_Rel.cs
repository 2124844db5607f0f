/*
 * Converts relation records from the TrafficRouter.BaseCore shapes into Telbevex.Base.Rel objects,
 * with one Go overload per source type; the compiler picks the overload from the argument's static
 * type. Each single-record overload asks Rel.RelFromType for an instance keyed by the RtA value.
 * It then copies the ids, the type codes and Seq onto that instance, and the typed subclasses cast
 * RtB and RtC to their own enums. A null source or a null factory result gives null. The list
 * overload maps element by element, keeping order and count.
 */
using System.Collections.Generic;
using Telbevex.Base.Rel;

namespace Telbevex.TrafficRouter.Base.A2B_Core
{
	public static class A2B_Rel
	{
		public static Telbevex.Base.Rel.Rel Go(BaseCore.Telbevex_Base_Rel_Rel a)
		{
			if (a == null) return null;

			// The concrete subtype comes from RtA, so RtA must hold a value that the RelTypes enum
			// and the factory recognise; every field here is read through .Value and must be
			// present.
			Telbevex.Base.Rel.Rel o = Telbevex.Base.Rel.Rel.RelFromType((RelTypes)a.RtA.Value);

			if (o == null) return null;

			o.id  = a.Id.Value;
			o.idC = a.IdC.Value;
			o.idP = a.IdP.Value;
			o.rtA = (RelTypes)a.RtA.Value;
			o.rtB = a.RtB.Value;
			o.rtC = a.RtC.Value;
			o.Seq = a.Seq.Value;

			return o;
		}

        public static List<Telbevex.Base.Rel.Rel> Go(IList<BaseCore.Telbevex_Base_Rel_Rel> a)
        {
            if (a == null) return null;

            List<Telbevex.Base.Rel.Rel> o = new List<Telbevex.Base.Rel.Rel>();

            foreach (var x in a)
            {
                // A null element maps to null, so the result can contain null entries; it always
                // has the same length as the input.
                o.Add(Go(x));
            }

            return o;
        }

        public static Telbevex.Base.Rel.Rel_Team_User Go(BaseCore.Telbevex_Base_Rel_Rel_Parent_User a)
        {
            if (a == null) return null;

            // The cast needs RelFromType to return a Rel_Team_User for this RtA; any other Rel
            // subtype throws InvalidCastException.
            Telbevex.Base.Rel.Rel_Team_User o = (Telbevex.Base.Rel.Rel_Team_User)Telbevex.Base.Rel.Rel.RelFromType((RelTypes)a.RtA.Value);

            if (o == null) return null;

            o.id  = a.Id.Value;
            o.idC = a.IdC.Value;
            o.idP = a.IdP.Value;
            o.rtA = (RelTypes)a.RtA.Value;
            // Raw ints become the Rel_Parent_User status and role enums; C# enum casts also accept
            // numbers that have no named member.
            o.rtB = (Rel_Parent_User.enStatus)a.RtB.Value;
            o.rtC = (Rel_Parent_User.enRole)a.RtC.Value;
            o.Seq = a.Seq.Value;

            // The nested latest access event is converted by the A2B_Obj overload for its type.
            o.LatestUserAccessEvent = A2B_Obj.Go(a.LatestUserAccessEvent);

            return o;
        }

        public static Telbevex.Base.Rel.Rel_Client_Team Go(BaseCore.Telbevex_Base_Rel_Rel_Client_Team a)
        {
            if (a == null) return null;

            Telbevex.Base.Rel.Rel_Client_Team o = (Telbevex.Base.Rel.Rel_Client_Team)Telbevex.Base.Rel.Rel.RelFromType((RelTypes)a.RtA.Value);

            if (o == null) return null;

            o.id  = a.Id.Value;
            o.idC = a.IdC.Value;
            o.idP = a.IdP.Value;
            o.rtA = (RelTypes)a.RtA.Value;
            o.rtB = a.RtB.Value;
            o.rtC = a.RtC.Value;
            o.Seq = a.Seq.Value;

            return o;
        }

        public static Telbevex.Base.Rel.Rel_Team_ActivityInstance Go(BaseCore.Telbevex_Base_Rel_Rel_Team_ActivityInstance a)
        {
            if (a == null) return null;

            Telbevex.Base.Rel.Rel_Team_ActivityInstance o = (Telbevex.Base.Rel.Rel_Team_ActivityInstance)Telbevex.Base.Rel.Rel.RelFromType((RelTypes)a.RtA.Value);

            if (o == null) return null;

            o.id  = a.Id.Value;
            o.idC = a.IdC.Value;
            o.idP = a.IdP.Value;
            o.rtA = (RelTypes)a.RtA.Value;
            // RtB is typed with an enum declared on Rel_ActivityRuleset_Teams, while RtC uses this
            // relation's own status enum.
            o.rtB = (Rel_ActivityRuleset_Teams.enRequiredActions)a.RtB.Value;
            o.rtC = (Rel_Team_ActivityInstance.enStatus)a.RtC.Value;
            o.Seq = a.Seq.Value;

            return o;
        }

        public static Telbevex.Base.Rel.Rel_Project_Team Go(BaseCore.Telbevex_Base_Rel_Rel_Project_Team a)
        {
            if (a == null) return null;

            Telbevex.Base.Rel.Rel_Project_Team o = (Telbevex.Base.Rel.Rel_Project_Team)Telbevex.Base.Rel.Rel.RelFromType((RelTypes)a.RtA.Value);

            if (o == null) return null;

            o.id  = a.Id.Value;
            o.idC = a.IdC.Value;
            o.idP = a.IdP.Value;
            o.rtB = a.RtB.Value;
            o.rtC = a.RtC.Value;
            o.Seq = a.Seq.Value;

            return o;
        }

        public static Telbevex.Base.Rel.Rel_Email_Parent_User Go(BaseCore.Telbevex_Base_Rel_Rel_Email_Parent_User a)
        {
            if (a == null) return null;

            Telbevex.Base.Rel.Rel_Email_Parent_User o = (Telbevex.Base.Rel.Rel_Email_Parent_User)Telbevex.Base.Rel.Rel.RelFromType((RelTypes)a.RtA.Value);

            if (o == null) return null;

            o.id  = a.Id.Value;
            o.idC = a.IdC.Value;
            o.idP = a.IdP.Value;
            o.rtB = (Rel_Email_Parent_User.enAlertType)a.RtB.Value;
            o.rtC = (Rel_Email_Parent_User.enSubscriptionType)a.RtC.Value;
            o.Seq = a.Seq.Value;

            return o;
        }
    }
}
