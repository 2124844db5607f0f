/*
 * PivotEs is simply a named list of PivotE rows. Each PivotE carries its identifiers and owns a
 * list of PivotED values in data. The constructor starts data empty, so rows can be filled without
 * a null check.
 */
using System.Collections.Generic;

namespace Telbevex.Base.PivotData
{
    public class PivotEs : List<PivotE> { }
	public class PivotE
	{
        public int EObj_id { get; set; }
        public int Layer_id { get; set; }
        public int a {get;set;}
        public int b {get;set;}
        public int c {get;set;}
        public string d {get;set;}
        public List<PivotED> data {get;set;}

        public PivotE()
        {
            this.data = new List<PivotED>();
        }
    }

    public class PivotED
    {
        public int EObj_id { get; set; }
        public int attribute_id { get; set; }
        public string depth { get; set; }
        public int category {get;set;}
        public string v {get;set;}
        public int attribDataType { get; set; }
    }
}
