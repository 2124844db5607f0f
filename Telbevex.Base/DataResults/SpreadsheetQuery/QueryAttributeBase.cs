/*
 * Base for the columns of a spreadsheet query. It holds a fixed column type, an id, the caption D,
 * sort direction and index, and width, and each subclass writes its own Serialise string.
 */
using static Telbevex.Base.DataResults.SpreadsheetQuery.QueryColumn;

namespace Telbevex.Base.DataResults.SpreadsheetQuery
{
    public abstract class QueryAttributeBase
    {
        public ColTypes colType { get; private set; }
        public int UniqueId { get; protected set; }
        public string D { get; protected set; }
        public int Sort_dir { get; set; }
        public int Sort_index { get; set; }
        public double Width { get; set; }

        /// <summary>
        /// colType is set only here, so a subclass fixes it through its base call.
        /// </summary>
        protected QueryAttributeBase(ColTypes colType)
        {
            this.colType = colType;
        }

        public abstract string Serialise();

        public override string ToString()
        {
            return D;
        }
    }
}
