/*
 * Bundles what is loaded for one activity instance: its relations, simulation wrapper, template
 * and ruleset, assigned users and user category, sign-offs, data-record history, last-modified
 * ticks and two flags for data entry and sign-offs. It only holds values, and members without
 * initializers start null or false until something fills them.
 */
using System.Collections.Generic;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using Telbevex.Base.ViewModels;

namespace Telbevex.Base.CompositeObjects
{
    public class ActivityFullyLoaded
    {
        public ActivityInstance Activity     { get; set; }
        public Rel.Rel ExternalMatch         { get; set; }
        public Rel.Rel rs_ai                 { get; set; }
        public SimObjectWrapper SimWrapper   { get; set; }

        public ActivityTemplate ActivityTemplate;
        public ActivityRuleset ActivityRuleset { get; set; }

        public List<User> AssignedTeamMembers { get; set; }
        public string AssignedUserCategory { get; set; }

        public long? LastModifiedTicks { get; set; }

        public List<DataSignoff_VM> DataSignoffs { get; set; }
        public List<ActivityDataRecHistory> DataRecHistory { get; set; }

        public bool isActivityDataEntryEnabled { get; set; }
        public bool isDataSignoffsEnabled { get; set; }
    }
}
