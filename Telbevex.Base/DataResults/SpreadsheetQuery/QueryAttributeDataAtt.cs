/*
 * A query column backed by a DataAtt, taking its id and caption from it.
 */
using Telbevex.Base.Objects;
using static Telbevex.Base.DataResults.SpreadsheetQuery.QueryColumn;

namespace Telbevex.Base.DataResults.SpreadsheetQuery
{
    public class QueryAttributeDataAtt : QueryAttributeBase
    {
        public DataAtt da { get; private set; }

        public QueryAttributeDataAtt(DataAtt da) : base(ColTypes.TemplateAttributeData)
        {
            this.da = da;
            UniqueId = da.id;
            D = da.D;
        }

        public override string Serialise()
        {
            // The fields are, in order, the column type as an int, the DataAtt id, Sort_dir,
            // Sort_index and Width, each separated by TelbevexConstants.Delim1.
            return $"{((int)colType)}{TelbevexConstants.Delim1}{da.id}{TelbevexConstants.Delim1}{this.Sort_dir}{TelbevexConstants.Delim1}{this.Sort_index}{TelbevexConstants.Delim1}{this.Width}";
        }
    }
}
