/*
 * Defines an activity ruleset: enums for its category and recurrence settings, a fixed list of
 * system attributes whose values sit in each attribute's DataRec, and typed getters that read
 * those values by list position. SystemAtts is built once on first access and cached in the
 * inherited _SystemAtts. The order of its Add calls must therefore match SysAttIdx for the getters
 * to read the right attribute. IncrementRecurringDate is a static helper that steps a due date
 * forward by a chosen interval until the date lies after both today and the starting date.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Telbevex.Base.Objects
{
	public class ActivityRuleset:Obj
	{
		/// <summary>
		/// Approve is an alias of DesignReview, so both share value 5 and compare equal.
		/// </summary>
		public enum Category
		{
			None = 0,
			Planned = 1,
			Recurring = 2,
			AdHoc = 4,
			DesignReview = 5,
			Approve = DesignReview,
		}

		public enum RecurringIntervals
		{
			Daily = 1,
			Weekly,
			Fortnightly,
			Monthly,
			Quarterly,
			Biannually,
			Annually,
			Bimonthly,
			Biennially
		}

		public enum RecurringDateSpawn
		{
			TriggeredDate_plus_RecurringInterval = 1,
			PlannedDate_plus_RecurringInterval
		}

		public enum RecurringTrigger
		{
			TM_FirstComplete = 1,
			TL_FirstApprove,
			PC_FirstApprove
		}

		/// <summary>
		/// Each member is a position in SystemAtts, not an attribute id; for example
		/// ScopeDescription is position 8 while its attribute id is 1045.
		/// </summary>
		public enum SysAttIdx
		{
			Verb = 0,
			RecurringInterval,
			DataSignoffs,
			IncludeSavedLayouts,
			UserCategoryA,
			UserCategoryB,
			RecurringDateSpawn,
			RecurringTrigger,
			ScopeDescription,
			RWF
		}

		public override ObjTypes A => ObjTypes.ActivityRuleset;

		/// <summary>
		/// The category is stored in the inherited integer B and cast back on read.
		/// </summary>
		public virtual Category B
		{
			get { return (Category)base.B; }
			set { base.B = (int)value; }
		}

		[JsonIgnore]
		public string Verb
		{
			get
			{
				// Reading SystemAtts here builds the attribute list if it has not been built yet.
				DataRec dr = SystemAtts[((int)SysAttIdx.Verb)].DataRec;

				if (dr == null)
					return "";
				return dr.vString();
			}
		}

        [JsonIgnore]
        public int RecurringInterval
        {
            get
            {
                // Returns -1 when no record exists; otherwise the int cast truncates the stored
                // double toward zero, so 2.9 reads as 2.
                DataRec dr = SystemAtts[((int)SysAttIdx.RecurringInterval)].DataRec;

                if (dr == null)
                    return -1;
                return (int)dr.vDouble();
            }
        }

        [JsonIgnore]
        public string ScopeDescription
        {
            get
            {
                DataRec dr = SystemAtts[((int)SysAttIdx.ScopeDescription)].DataRec;
                if (dr == null)
                    return "";
                return dr.vString();
            }
        }

        /// <summary>
        /// Yields null when there is no DataRec, when the text is blank, or when it does not parse
        /// as a whole number, so "12" gives 12 and "12.5" gives null.
        /// </summary>
        [JsonIgnore]
        public int? RWF
        {
            get
            {
                DataRec dr = SystemAtts[((int)SysAttIdx.RWF)].DataRec;
                if (dr == null)
                    return null;

                var s = dr.vString();
                if (string.IsNullOrWhiteSpace(s))
                    return null;

                if (int.TryParse(s, out var value))
                    return value;

                return null;
            }
        }

        public override List<DataAtt> SystemAtts
		{
            get
			{
				// The list is built once and the same instance is returned afterwards, so DataRec
				// values attached to its entries persist between reads.
				if (_SystemAtts == null)
				{
					_SystemAtts = new List<DataAtt>();
					_SystemAtts.Add(new DataAtt { id = 1041, B = (int)A, C = DataAtt.DataTypes.String, D = "Verb", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1042, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "Recurring Interval", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1043, B = (int)A, C = DataAtt.DataTypes.Boolean, D = "Data Signoffs", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1044, B = (int)A, C = DataAtt.DataTypes.Boolean, D = "Include Saved Layouts", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1049, B = (int)A, C = DataAtt.DataTypes.String, D = "User Category A", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1050, B = (int)A, C = DataAtt.DataTypes.String, D = "User Category B", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1051, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "RecurringDateSpawn", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1052, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "RecurringTrigger", E = DataAtt.Category.System });
					// Ids 1045 and 1046 come after 1049 to 1052 so that their positions, 8 and 9,
					// match ScopeDescription and RWF in SysAttIdx.
					_SystemAtts.Add(new DataAtt { id = 1045, B = (int)A, C = DataAtt.DataTypes.String, D = "Scope Description", E = DataAtt.Category.System });
					_SystemAtts.Add(new DataAtt { id = 1046, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "RWF", E = DataAtt.Category.System });
				}
				return _SystemAtts;
			}
		}

		public Team ExecutionTeam { get; set; }
		public List<Team> SignoffTeams { get; set; }
		public ActivityTemplate Template { get; set; }
		public List<UserQualificationType> QualificationRequirements { get; set; }


		public static string GetIconName()
		{
			return "ic_execute_auto_blue.png";
		}

		/// <summary>
		/// Steps nextDueDate forward until its date is after both today's local date and the date
		/// passed in; the loop runs at least once because the start date equals dateOld, and the
		/// time of day is kept. Example: weekly from 10 Jan with today 25 Jan gives 17 Jan, then 24
		/// Jan, then returns 31 Jan. From a date already in the future, one step is enough.
		/// </summary>
		public static DateTime IncrementRecurringDate(DateTime nextDueDate, RecurringIntervals interval)
		{
			var dateOld = nextDueDate;
			// we want to go forward one more rotation until we reach a date > dateOld, and the next term is also a date or after Now()
			while ((nextDueDate.Date <= DateTime.Now.Date) || (nextDueDate.Date <= dateOld.Date))
			{
				switch (interval)
				{
					case RecurringIntervals.Daily:
						nextDueDate = nextDueDate.AddDays(1);
						break;
					case RecurringIntervals.Weekly:
						nextDueDate = nextDueDate.AddDays(7);
						break;
					case RecurringIntervals.Fortnightly:
						nextDueDate = nextDueDate.AddDays(14);
						break;
					// AddMonths clamps to the last day of a shorter month, so 31 Jan becomes 28 or
					// 29 Feb, and later steps continue from that day.
					case RecurringIntervals.Monthly:
						nextDueDate = nextDueDate.AddMonths(1);
						break;
					case RecurringIntervals.Bimonthly:
						nextDueDate = nextDueDate.AddMonths(2);
						break;
					case RecurringIntervals.Quarterly:
						nextDueDate = nextDueDate.AddMonths(3);
						break;
					case RecurringIntervals.Biannually:
						nextDueDate = nextDueDate.AddMonths(6);
						break;
					case RecurringIntervals.Annually:
						nextDueDate = nextDueDate.AddYears(1);
						break;
					case RecurringIntervals.Biennially:
						nextDueDate = nextDueDate.AddYears(2);
						break;
				}
			}
			return nextDueDate;
		}
	}
}
