/*
 * Defines a spreadsheet query column for one external data object. It has the same two
 * construction paths and part layout as the planned-ruleset column, but uses column type 5 and
 * keeps B as a plain int. UniqueId takes xo.id. QueryResults treats ids below zero as built-in
 * external fields, and only ids of zero or more advance its index into the pivot data.
 */
using Telbevex.Base.External;
using static Telbevex.Base.DataResults.SpreadsheetQuery.QueryColumn;

namespace Telbevex.Base.DataResults.SpreadsheetQuery
{
    public class QueryAttributeXObj : QueryAttributeBase
    {
        public XObj xo { get; private set; }

        public QueryAttributeXObj(XObj xo) : base(ColTypes.ExternalDataSource)
        {
            this.xo = xo;

            CommonConstructor();
        }

        public QueryAttributeXObj(string[] ss) : base(ColTypes.ExternalDataSource)
        {
            this.xo = new XObj()
            {
                id = int.Parse(ss[1])
                , B = int.Parse(ss[2])
                , C = int.Parse(ss[3])
                , D = ss[4]
                , E = int.Parse(ss[5])
            };

            CommonConstructor();

            if (ss.Length > 6)
            {
                this.Sort_dir = int.Parse(ss[6]);
                this.Sort_index = int.Parse(ss[7]);
                this.Width = double.Parse(ss[8]);
            }
        }

        private void CommonConstructor()
        {
            UniqueId = xo.id;
            D = xo.D;
        }

        public override string Serialise()
        {
            // Writes nine parts: type, id, B, C, D, E, Sort_dir, Sort_index and Width. D must not
            // contain Delim1 for the parts to stay in position.
            return $"{((int)colType)}{TelbevexConstants.Delim1}{xo.id}{TelbevexConstants.Delim1}{xo.B}{TelbevexConstants.Delim1}{xo.C}{TelbevexConstants.Delim1}{xo.D}{TelbevexConstants.Delim1}{xo.E}{TelbevexConstants.Delim1}{this.Sort_dir}{TelbevexConstants.Delim1}{this.Sort_index}{TelbevexConstants.Delim1}{this.Width}";
        }
    }
}
