/*
 * Defines a spreadsheet query column for one built-in activity attribute chosen from
 * GeneralDataAttributes. It is built either from the enum value or from string parts in the same
 * positions Serialise writes them. Both paths run CommonConstructor, which sets UniqueId, the
 * label in D and the data type in dt. QueryColumn then takes D as the header and the inherited
 * colType as GeneralData.
 */
using System;
using Telbevex.Base.Objects;
using static Telbevex.Base.DataResults.SpreadsheetQuery.QueryColumn;

namespace Telbevex.Base.DataResults.SpreadsheetQuery
{
    public class QueryAttributeGeneral : QueryAttributeBase
    {
        public DataAtt.DataTypes dt { get; private set; }
        public GeneralDataAttributes gd { get; private set; }

        public QueryAttributeGeneral(GeneralDataAttributes gd) : base(ColTypes.GeneralData)
        {
            this.gd = gd;

            CommonConstructor();
        }

        /// <summary>
        /// ss[1] holds the enum as an int, and ss[0], the column-type part, is not read. Once more
        /// than two parts exist, parts 2 to 4 are all read, so the array must then have five.
        /// </summary>
        public QueryAttributeGeneral(string[] ss) : base(ColTypes.GeneralData)
        {
            gd = (GeneralDataAttributes)int.Parse(ss[1]);
            
            CommonConstructor();

            if (ss.Length > 2)
            {
                this.Sort_dir = int.Parse(ss[2]);
                this.Sort_index = int.Parse(ss[3]);
                this.Width = double.Parse(ss[4]);
            }
        }


        private void CommonConstructor()
        {
            // UniqueId is the enum number; for example, DateDue gives 3. QueryColumn.Equals
            // therefore treats two GeneralData columns for the same attribute as equal.
            UniqueId = (int)gd;

            // Every member except None gets a label, and None leaves D unchanged.
            switch (gd)
            {
                case GeneralDataAttributes.ActivityId: D = "Activity id"; break;
                case GeneralDataAttributes.ActivityType: D = "Activity Type"; break;
                case GeneralDataAttributes.ActivityLink: D = "Activity Link"; break;
                case GeneralDataAttributes.ActivityRecurringFrequency: D = "Activity Recurring Frequency"; break;
                case GeneralDataAttributes.DateCreated: D = "Date Created"; break;
                case GeneralDataAttributes.DateModified: D = "Date Last Modified"; break;
                case GeneralDataAttributes.DateDue: D = "Due Date"; break;
                case GeneralDataAttributes.DaysOverdue: D = "Days Overdue"; break;
                case GeneralDataAttributes.DaysUntilDue: D = "Days Until Due"; break;
                case GeneralDataAttributes.ExecutionTeam: D = "Execution Team"; break;
                case GeneralDataAttributes.SignoffTeams: D = "Sign-off Team(s)"; break;
                case GeneralDataAttributes.AssignedTeamMembers: D = "Assigned Team Member(s)"; break;
                case GeneralDataAttributes.Milestones: D = "Milestones"; break;
                case GeneralDataAttributes.CurrentlySittingWith: D = "Currently Sitting With"; break;
                case GeneralDataAttributes.Comments: D = "Comments"; break;
                case GeneralDataAttributes.Attachments: D = "Attachments"; break;
                case GeneralDataAttributes.PivotTag1: D = "Pivot Tag"; break;
                case GeneralDataAttributes.DateLastActivityPDFUploaded: D = "Date PDF was uploaded to SIM"; break;
                case GeneralDataAttributes.AdhocCustomDescription: D = "Adhoc Custom Description"; break;
            }

            // The four date members map to Date, and DaysOverdue, DaysUntilDue and ActivityId map
            // to Numeric. The rest, None included, map to String.
            switch (gd)
            {
                case GeneralDataAttributes.DateCreated:
                case GeneralDataAttributes.DateModified:
                case GeneralDataAttributes.DateDue:
                case GeneralDataAttributes.DateLastActivityPDFUploaded:
                    dt = DataAtt.DataTypes.Date; break;

                case GeneralDataAttributes.DaysOverdue:
                case GeneralDataAttributes.DaysUntilDue:
                case GeneralDataAttributes.ActivityId:
                    dt = DataAtt.DataTypes.Numeric; break;

                default: dt = DataAtt.DataTypes.String; break;
            }
        }

        /// <summary>
        /// Writes five parts. For example, a DateDue column with Sort_dir 1, Sort_index 0 and Width
        /// 80 gives 4, 3, 1, 0 and 80 joined by Delim1.
        /// </summary>
        public override string Serialise()
        {
            return $"{((int)colType)}{TelbevexConstants.Delim1}{((int)gd)}{TelbevexConstants.Delim1}{this.Sort_dir}{TelbevexConstants.Delim1}{this.Sort_index}{TelbevexConstants.Delim1}{this.Width}";
        }
    }
}
