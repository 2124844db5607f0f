/*
 * Wraps one QueryAttributeBase as a spreadsheet column. From its column type it derives how many
 * data fields the column spans, its header, whether it is editable and, for pick-list template
 * attributes, the allowed values. QueryResults.OrderedResultList walks the column list in order,
 * counting TemplateAttributeData, GeneralData and PlannedRuleset columns to find the matching
 * index in each row's dataRecs, so the list must follow the order of the fields returned for each
 * row. The nested enums supply the numbers written by Serialise and used as UniqueId, so changing
 * them alters stored strings.
 */
using System;
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base.DataResults.SpreadsheetQuery
{
    public class QueryColumn
    {
        /// <summary>
        /// Same value as ExternalDataAttributes.id.
        /// </summary>
        public const int Special_Xo_Attribute_id = -1;

        public int dataCols { get; private set; }
        public string header { get; private set; }
        public bool isEditable { get; private set; }
        /// <summary>
        /// The only member settable after construction, so it is not fixed by the column type.
        /// </summary>
        public bool isVisible { get; set; } //a user may hide a column if they wish

        public QueryAttributeBase qab { get; private set; }

        public ColTypes colType { get { return qab.colType; } }

        public List<string> PicklistItems { get; private set; }

        public QueryColumn(QueryAttributeBase qab)
        {
            this.qab = qab;

            // Only Description and TemplateAttributeData become editable; None leaves dataCols at
            // 0, as Icon sets it.
            switch (qab.colType)
            {
                case ColTypes.None: this.header = ""; break;
                case ColTypes.Icon: this.dataCols = 0; this.header = ""; break;  //dataCols = 0 ==> no column definition required.  Same as None, but an Icon column ("warning triangle" type icons) can be added in future, so the colType is there.

                case ColTypes.Description:
                    this.dataCols = 7;    //Desc, AI-id, AE-id, T3-id, ATT-id, Project-id, Stage-id
                    this.header = "Activity";
                    this.isEditable = true;
                    break;

                case ColTypes.TemplateAttributeData:
                    this.dataCols = 2;    //Data, dataRec_id
                    this.header = qab.D;
                    this.isEditable = true;
                    {
                        // The cast requires a QueryAttributeDataAtt here, and the PlannedRuleset
                        // case requires a QueryAttributePlannedRuleset. Any other subtype throws
                        // InvalidCastException.
                        QueryAttributeDataAtt daqab = (QueryAttributeDataAtt)qab;
                        // Pick-list values come from the record of the third system attribute,
                        // split on semicolons; for example, Low;Medium;High gives three items. In
                        // every other case PicklistItems stays null.
                        if (daqab.da.SystemAtts != null && daqab.da.SystemAtts.Count > 2 && daqab.da.C == DataAtt.DataTypes.PickList)
                        {
                            DataRec dr = daqab.da.SystemAtts[2].DataRec;
                            if (dr != null)
                            {
                                string[] ssPickItems = dr.vString().Split(';');
                                PicklistItems = new List<string>(ssPickItems);
                            }
                        }
                    }
                    break;

                case ColTypes.GeneralData:
                    this.dataCols = 1;    //Data

                    this.header = qab.D;
                    break;

                case ColTypes.ExternalDataSource:
                    this.dataCols = 1;    //Data

                    this.header = qab.D;
                    break;

                case ColTypes.PlannedRuleset:
                    this.dataCols = 2;    //AI-id (planned_ai_id ), planned_rs_id  (links to a boolean, though I have got as far as planning the use of planned date/user)
                    this.header = qab.D;

                    {
                        QueryAttributePlannedRuleset prulesqab = (QueryAttributePlannedRuleset)qab;
                        string colMarker = prulesqab.rs.SystemAtts[0].DataRec?.vString();
                    }
                    break;

                // Reached for any value outside the named members.
                default: this.header = "Undefined"; break;
            }
        }

        public enum ColTypes
        {
            None = 0
            , Icon = 1
            , Description = 2
            , TemplateAttributeData = 3
            , GeneralData = 4
            , ExternalDataSource = 5
            , PlannedRuleset = 6
        }

        /// <summary>
        /// QueryResults sorts ExternalDataSource columns whose UniqueId is -1, -5 or -6 by
        /// pe.EObj_id, -2 by pe.d and -3 by pe.Layer_id, which are the same numbers as these
        /// members.
        /// </summary>
        public enum ExternalDataAttributes
        {
            id = -1
            , TagName = -2
            , LayerName = -3
            , LayerLinks = -4
            , HyperlinkObject = -5
            , HyperlinkDocument = -6
            , ConnectorFrom = -7
            , ConnectorTo = -8
        }

        public enum GeneralDataAttributes
        {
            None = 0
            , DateCreated = 1
            , DateModified = 2
            , DateDue = 3
            , ExecutionTeam = 4
            , Comments = 5
            , DaysOverdue = 6
            , DaysUntilDue = 7
            , ActivityId = 8
            , ActivityType = 9
            , Attachments = 10
            , AssignedTeamMembers = 11
            , DateLastActivityPDFUploaded = 12
            , ActivityRecurringFrequency = 13
            , Milestones = 14
            , PivotTag1 = 15
            , SignoffTeams = 16
            , ActivityLink = 17
            , CurrentlySittingWith = 18
            , AdhocCustomDescription = 19
        }

        /// <summary>
        /// Columns match on colType and UniqueId alone, so sort, width and visibility are ignored.
        /// QueryResults compares columns with ==, which checks references and does not call this
        /// method.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is QueryColumn))
            {
                return false;
            }

            QueryColumn other = (QueryColumn)(obj);
            if (other.qab.colType != this.colType)
                return false;

            if (other.qab.UniqueId == this.qab.UniqueId)
                return true;

            return false;
        }

        public override string ToString()
        {
            return this.qab.ToString();
        }
    }
}
