using System;
using System.Linq;
using System.Collections.Generic;
using Telbevex.Base.Objects;
using Telbevex.Base.PivotData;

namespace Telbevex.Base.DataResults.SpreadsheetQuery
{
    /// <summary>
    /// Rows are kept in the order received. OrderedResultList builds a sorted view on demand.
    /// </summary>
    public class QueryResults
    {
        public List<QueryRowRecord> UnorderedResultList { get; set; } = new List<QueryRowRecord>();

        public List<int> xo_ids { get; set; } = new List<int>();
        public List<DataAtt> AvailableTemplateAtts { get; set; }
        public List<ActivityRuleset> AvailablePlannedTypes { get; set; }

        public int RowCount
        {
            get
            {
                if (UnorderedResultList == null)
                    return 0;

                return UnorderedResultList.Count;
            }
        }

        public QueryResults()
        {
        }

        /// <summary>
        /// Only columns with Sort_dir &gt; 0 count as sorted. With none, rows sort by activity
        /// description. With exactly one, rows sort by that column, with ties broken by
        /// description. Several sorted columns, a Sort_dir other than 1 or 2, or any exception
        /// returns null, so callers must handle null.
        /// </summary>
        public IOrderedEnumerable<QueryRowRecord> OrderedResultList(List<QueryColumn> columns)
        {
            List<QueryColumn> sortedColumnList;
            try
            {
                sortedColumnList =
                    columns.Where(sortedCol => (sortedCol.qab.Sort_dir > 0))
                        .OrderBy(sortedCol => sortedCol.qab.Sort_index)
                        .ToList();
            }
            catch (Exception ex)
            {
                return null;    //our query request threw an exception
            }

            if (sortedColumnList == null || sortedColumnList.Count == 0)
            {
                try
                {
                    // Rows without an activity have a null description, which the default string
                    // comparer sorts first.
                    return UnorderedResultList.OrderBy(rowRec => rowRec.ai?.D);
                }
                catch (Exception ex)
                {
                    return null;    //our query request threw an exception
                }
            }
            else if (sortedColumnList.Count == 1)
            {
                QueryColumn sortedCol = sortedColumnList[0];

                // Both counters start at -1 and count up to and including the sorted column,
                // giving its zero-based index. Example: columns Description,
                // TemplateAttributeData, GeneralData (sorted) give idxAE 1. External columns with
                // negative ids are not counted because they are not stored in pe.data.
                int idxAE = -1;    //data recs
                int idxEX = -1;    //pivots

                try
                {
                    foreach (QueryColumn col in columns)
                    {
                        switch (col.colType)
                        {
                            case QueryColumn.ColTypes.TemplateAttributeData:
                            case QueryColumn.ColTypes.GeneralData:
                            case QueryColumn.ColTypes.PlannedRuleset:
                                idxAE++;
                                break;

                            case QueryColumn.ColTypes.ExternalDataSource:
                                //DADTree names are hard-coded into database table [Telbevex_Activity_spSelectForQuery2]
                                if (col.qab.UniqueId >= 0)
                                    idxEX++;
                                break;

                            case QueryColumn.ColTypes.Icon:
                            case QueryColumn.ColTypes.Description:
                                break;
                        }

                        // A reference comparison. sortedCol came from the same list, so the loop
                        // stops exactly at it.
                        if (col == sortedCol)
                            break;
                    }
                }
                catch (Exception ex)
                {
                    return null;   //per QueryAttributes.xlsx, columns list must be in the same order as the fields that are returned as a result from the database request
                }

                try
                {
                    foreach (QueryRowRecord rec in UnorderedResultList)
                    {
                        // Every row gets its sort value before ordering.
                        rec.SetSortValue(idxAE, idxEX, sortedCol);
                    }
                }
                catch (Exception ex)
                {
                    return null;    //our query results contained case ColTypes.PlannedRuleset, but no valid QueryRowRecord.planned_records
                }

                try
                {
                    // Sort_dir 1 sorts ascending and 2 sorts descending, with ties broken by
                    // description. OrderBy is deferred, so comparisons run when the caller
                    // enumerates the result.
                    if (sortedCol.qab.Sort_dir == 1)
                        return UnorderedResultList.OrderBy(rowRec => rowRec.sortValue).ThenBy(rowRec => rowRec.ai?.D);
                    else if (sortedCol.qab.Sort_dir == 2)
                        return UnorderedResultList.OrderByDescending(rowRec => rowRec.sortValue).ThenBy(rowRec => rowRec.ai?.D);
                }
                catch (Exception ex)
                {
                    return null;    //our query request threw an exception
                }
            }
            else
            //sorting by multiple columns is not supported
            {
                return null;
            }

            // Reached when the single sorted column has a Sort_dir other than 1 or 2.
            return null;
        }
    }

    /// <summary>
    /// One result row. ai may be null, and only rows with an activity are editable.
    /// </summary>
    public class QueryRowRecord
    {
        public ActivityInstance ai { get; private set; }
        public External.XObj xo { get; private set; }

        public List<DataRec> dataRecs {get; private set;}
        public List<Base.CompositeObjects.Tuples.Tuple3_IntIntInt> planned_records {get; private set;}

        public PivotE pe {get; private set; }

        public bool isEditable { get; private set; }
        public object sortValue { get; private set; }
        public int rs_id { get; private set; }

        public QueryRowRecord()
        { }

        public QueryRowRecord(ActivityInstance ai, External.XObj xo, List<DataRec> dataRecs, List<Base.CompositeObjects.Tuples.Tuple3_IntIntInt> planned_records, int rs_id)
        {
            this.ai = ai;
            this.xo = xo;
            this.dataRecs = dataRecs;
            this.planned_records = planned_records;
            this.rs_id = rs_id;

            if (ai != null)
                this.isEditable = true;
        }

        /// <summary>
        /// External pivot data is attached after construction. Rows without it get no sort value
        /// for external columns.
        /// </summary>
        public void AppendExternalData(PivotE pe)
        {
            this.pe = pe;
        }

        /// <summary>
        /// Cases that find no value leave sortValue as it was.
        /// </summary>
        public void SetSortValue(int idxAE, int idxEX, QueryColumn sortedCol)
        {
            switch (sortedCol.colType)
            {
                case QueryColumn.ColTypes.Icon:
                    break;

                case QueryColumn.ColTypes.Description:
                    //there's currently no interface in place to sort by pivot location, pivot comment, or the pivot extended data (functionality exists via DataFilters screen showing which Activites pas a certain data filter).
                    //just sort descriptions in AI.D for now (use null if AI is null, which may be the case if the user is displaying tagless descendants)
                    this.sortValue = this.ai?.D;
                    break;

                case QueryColumn.ColTypes.TemplateAttributeData:
                case QueryColumn.ColTypes.GeneralData:
                    // An index outside dataRecs leaves the sort value unchanged.
                    if (this.dataRecs == null || idxAE < 0 || idxAE >= this.dataRecs.Count)
                        break;

                    DataRec drSortBy = this.dataRecs[idxAE];

                    // Dates and numbers are converted so they sort by value. As text "10" comes
                    // before "9"; as numbers 9 comes before 10.
                    switch(drSortBy.dt)
                    {
                        case Telbevex.Base.Objects.DataAtt.DataTypes.Date:    this.sortValue = drSortBy.vDate(); break;
                        case Telbevex.Base.Objects.DataAtt.DataTypes.Numeric: this.sortValue = drSortBy.vDouble(); break;
                        default:                                    this.sortValue = drSortBy.v; break;
                    }
                    break;

                case QueryColumn.ColTypes.ExternalDataSource:
                    SetSortValue_ForExternalQueryColumn(idxEX, sortedCol);
                    break;

                case QueryColumn.ColTypes.PlannedRuleset:
                    if (this.planned_records == null)
                        break;
                    // The first planned record whose Item1 equals the column's UniqueId supplies
                    // Item3.
                    foreach (var rec in this.planned_records)
                    {
                        if (rec.Item1 == sortedCol.qab.UniqueId)
                        {
                            this.sortValue = rec.Item3;
                            break;
                        }
                    }
                    break;
            }
        }

        private void SetSortValue_ForExternalQueryColumn(int idxEX, QueryColumn sortedCol)
        {
            //DADTree names are hard-coded into database table [Telbevex_Activity_spSelectForQuery2]
            //  also ensure that a column showing external data, but where no external data is available (e.g. _System1 attribute showing hyperlink to currently selected object) doesn't error when there are no data filters present
            if (this.pe == null)
                return;

            // -4, -7 and -8 fall through to the default branch along with ids of 0 or more, which
            // index pe.data by idxEX.
            switch (sortedCol.qab.UniqueId)
            {
                case -6: case -5: case -1:
                this.sortValue = pe.EObj_id;
                break;

                case -2:
                this.sortValue = pe.d;
                break;

                case -3:
                this.sortValue = pe.Layer_id;
                break;

                default:
                if (this.pe.data != null && idxEX >= 0 && idxEX < this.pe.data.Count)
                {
                    PivotED ped = this.pe.data[idxEX];

                    this.sortValue = ped.v;
                }
                break;
            }
        }
    }
}
