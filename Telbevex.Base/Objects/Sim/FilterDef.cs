/*
 * Base class for a multi-step query. It builds a temporary table of matching objects, widens it
 * with attribute, hierarchy and flag columns, and then loads the final pivot result. DoAllTasks
 * fixes the order: Step1A, Step1B, one Step2 call per id in attribs, one Step3 call per entry of
 * hier_depth_list, Step4, then Step9, with subclasses supplying each abstract step. The
 * constructor sets the initial column count from the data-source category.
 */
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.DataResults;
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Telbevex.Base.PivotData;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telbevex.Base.Objects.Sim
{
    public abstract class FilterDef_Base
    {
        public const string Pfx_LayerLinks = "LL2";
        public const string Pfx_LastModified = "LM";
        public const string Pfx_LastModified_Date = "D";
        public const string Pfx_Hierarchy = "DFH";

        public const string Pfx_ConnectorFrom_Base = "DF_From";
        public const string Pfx_ConnectorTo_Base = "DF_To";
        public const string Pfx_ConnectorFrom_WithValueSuffix = "DF_From_Value";
        public const string Pfx_ConnectorTo_WithValueSuffix = "DF_To_Value";

        public enum QueryTypes { Component = 1, Connector = 6, Component_and_Connector = 51 }
        
        public int layer;

        protected DbConnInfo.Category DataSourceCategory { get; set; }

        public List<FilterDefItem> items;
        public string tempTableRef;

        /// <summary>
        /// Any category other than DAD_v13 or DAD_v14 keeps this default of 6.
        /// </summary>
        protected int Cols_Initial = 6;                      // 6 or 7, depending on DAD version
        protected int Cols_InitialPlus = 10;
        protected int Cols_Per_Attrib = 4;

        public bool getLastModifiedInfo;
        public bool getLayerLinks;
        public List<int> attribs;
        public List<Tuple2_IntString> hier_depth_list;

        public FilterDef_Base(DbConnInfo.Category dataSourceCategory)
        {
            DataSourceCategory = dataSourceCategory;
            switch (DataSourceCategory)
            {
                case DbConnInfo.Category.DAD_v13: this.Cols_Initial = 6; break;
                case DbConnInfo.Category.DAD_v14: this.Cols_Initial = 7; break;
            }
            // Recomputed here because the field initializer ran before Cols_Initial could change.
            // For DAD_v14 this gives 7 + 4 = 11 instead of the initial 10.
            this.Cols_InitialPlus = Cols_Initial + 4;
        }

        public async Task DoAllTasks()
        {
            await this.Step1A_BuildTempTableAsync();
            await this.Step1B_GetAttributesAndBuildResults();

            // attribs and hier_depth_list must be set before this runs, or foreach throws
            // NullReferenceException; an empty list just skips that step.
            foreach (int attrib_id in this.attribs) { await this.Step2_AddAttributeColumnAsync(attrib_id); }

            foreach (Tuple2_IntString tuple in this.hier_depth_list) { await this.Step3_AddHierarchyColumnAsync(tuple.Item1, tuple.Item2); }

            await this.Step4_AddFlagColumnsAsync();

            await Step9_LoadFinalResultsAsync();
        }

        /// <summary>
        /// Joins each item's text with " + ". For example, a folder item with folder_id 5 and an
        /// ids item with ids 1 and 2 give "{0|8|0|5|1|0|0|0|0} + {0|15|1,2}".
        /// </summary>
        public string ItemsString()
        {
            if (this.items != null && this.items.Count > 0)
            {
                string ret = "";
                bool first = true;
                foreach (FilterDefItem item in this.items)
                {
                    if (!first) { ret += " + "; }
                    ret += item.ToString();
                    first = false;
                }
                return ret;
            }
            // A null list and an empty list both fall through to this same fixed token.
            return "{0|9|*|0}";   // i.e. :No query - stored object address AT toggled green
        }

        public abstract Task<int> Step1A_BuildTempTableAsync();

        public abstract Task<List<DataResults.SpreadsheetQuery.ExternalAttributeRow>> Step1B_GetAttributesAndBuildResults();

        public abstract Task Step2A_AddContextExtra(int flags);

        public abstract Task Step2_AddAttributeColumnAsync(int attrib_id);

        public abstract Task Step3_AddHierarchyColumnAsync(int view_id, string depths = "");

        public abstract Task Step4_AddFlagColumnsAsync();

        public abstract Task<PivotEs> Step9_LoadFinalResultsAsync();
    }
}
