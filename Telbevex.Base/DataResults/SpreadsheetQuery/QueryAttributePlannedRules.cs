/*
 * Defines a spreadsheet query column for one planned activity ruleset, taking its id as UniqueId
 * and its D as the label. It is built from a full ActivityRuleset or from string parts, in the
 * order Serialise writes them. The string path rebuilds a partial ruleset that holds only id, B,
 * C, D and E.
 */
using Telbevex.Base.Objects;
using static Telbevex.Base.DataResults.SpreadsheetQuery.QueryColumn;

namespace Telbevex.Base.DataResults.SpreadsheetQuery
{
    public class QueryAttributePlannedRuleset : QueryAttributeBase
    {
        public ActivityRuleset rs { get; private set; }

        public QueryAttributePlannedRuleset(ActivityRuleset rs) : base(ColTypes.PlannedRuleset)
        {
            this.rs = rs;

            CommonConstructor();
        }

        public QueryAttributePlannedRuleset(string[] ss) : base(ColTypes.PlannedRuleset)
        {
            this.rs = new ActivityRuleset()
            {
                id = int.Parse(ss[1])
                , B = (ActivityRuleset.Category)int.Parse(ss[2])
                , C = int.Parse(ss[3])
                , D = ss[4]
                , E = int.Parse(ss[5])
            };

            CommonConstructor();

            // Trailing sort and width parts are read only when present, and then positions 6 to 8
            // must all exist.
            if (ss.Length > 6)
            {
                this.Sort_dir = int.Parse(ss[6]);
                this.Sort_index = int.Parse(ss[7]);
                this.Width = double.Parse(ss[8]);
            }
        }

        private void CommonConstructor()
        {
            UniqueId = rs.id;
            D = rs.D;
        }

        public override string Serialise()
        {
            // Writes nine parts starting with column type 6. D is written raw between delimiters,
            // so it must not contain Delim1 for the later parts to stay in position.
            return $"{((int)colType)}{TelbevexConstants.Delim1}{rs.id}{TelbevexConstants.Delim1}{((int)rs.B)}{TelbevexConstants.Delim1}{rs.C}{TelbevexConstants.Delim1}{rs.D}{TelbevexConstants.Delim1}{rs.E}{TelbevexConstants.Delim1}{this.Sort_dir}{TelbevexConstants.Delim1}{this.Sort_index}{TelbevexConstants.Delim1}{this.Width}";
        }
    }
}
