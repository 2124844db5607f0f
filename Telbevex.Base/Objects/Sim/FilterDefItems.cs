/*
 * Filter items that each render themselves as a brace-delimited, pipe-separated token.
 * FilterDef_Base.ItemsString joins these tokens to describe a query. The abstract base item
 * renders as an empty string.
 */
using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.DataResults;
using Telbevex.Base.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbevex.Base.Objects.Sim
{
    public abstract class FilterDefItem
    {
        public FilterDefItem() { }
        public override string ToString() { return ""; }
    }
    
    public class FilterDefItem_Folder : FilterDefItem
    {
        public int folder_id;
        public FilterDefItem_Folder() : base() { }

        public override string ToString() { return "{0|8|0|" + this.folder_id.ToString() + "|1|0|0|0|0}"; } //  i.e. for object_ids/uuids AT toggled-green folder        
    }

    public class FilterDefItem_ids : FilterDefItem
    {
        public List<int> ids;
        public FilterDefItem_ids() : base() { }
        /// <summary>
        /// The ids are comma-joined, so [3, 8] gives {0|15|3,8} and an empty list gives {0|15|}. A
        /// null list makes String.Join throw.
        /// </summary>
        public override string ToString() { return "{0|15|" + String.Join(",", ids) + "}"; }
    }

    public class FilterDefItem_WorkViews : FilterDefItem
    {
        public FilterDefItem_WorkViews() : base() { }
        public override string ToString() { return "{0|52}"; }
    }

}
