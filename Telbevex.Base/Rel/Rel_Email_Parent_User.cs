/*
 * Wraps the base relationship's integer rtB and rtC as typed alert and subscription enums; each
 * setter stores the enum's integer. In enAlertType the value 2 has no name. The opt_* and
 * system_required members alias the values 1, 2 and 3.
 */
namespace Telbevex.Base.Rel
{
	public class Rel_Email_Parent_User : Rel
	{
        public enum enAlertType
        {
            None,
            RaisingAnActivity,
            UpdatingActivities = 3
        }

        public enum enSubscriptionType
        {
            None,
            Optional,
            Always,
            Disabled,
            system_required = Disabled,
            opt_out = Optional,
            opt_in = Always,
        }

        public override RelTypes rtA { get { return RelTypes.Email_Parent_User; } }
        public virtual enAlertType rtB { get { return (enAlertType)base.rtB; } set { base.rtB = (int)value; } }
        public virtual enSubscriptionType rtC { get { return (enSubscriptionType)base.rtC; } set { base.rtC = (int)value; } }
    }
}
