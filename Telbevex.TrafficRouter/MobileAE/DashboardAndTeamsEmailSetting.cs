/*
 * Pairs an email relation with a user; Email is null when User is null and otherwise comes from
 * GetEmail.
 */
using Telbevex.Base.Rel;
using Telbevex.Base.Objects;
using Telbevex.Base;

namespace Telbevex.TrafficRouter.MobileAE
{
    public class DashboardAndTeamsEmailSetting
    {
        public Rel_Email_Parent_User EmailRel { get; set; }
        public User User { get; set; }
        public string Email => User?.GetEmail();
    }
}
