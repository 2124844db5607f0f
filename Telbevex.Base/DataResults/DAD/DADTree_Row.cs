using System.Collections.Generic;

namespace Telbevex.Base.DataResults.DAD
{
    /// <summary>
    /// CAUTION! If update required, ensure it doesn't break other methods, such as internal Telbevex.Base.DAD.DataFilter_DAD_VM.ConstructFromObj() methods
    /// 
    /// This class is (currently) used for internal methods only (constructing CCDTreeQueryFilter out of selected tag columns) AND
    /// used for returning results to Reporter Spreadsheet.
    /// It's used for returning results to Spreadsheet because the Spreadsheet doesn't support generics so must convert to IEnumerable,
    /// and I wish to return the XObj (and not simply a List of integer ids for each tag layer in the columns it displays)
    /// So we simply return Telbevex XObj's, and in the Reporter Spreadsheet we have
    /// if (rec is DADTree_Row drow) { ... }  testing if the object is of this type, and then extracting
    ///  ss[1] = drow.id.ToString();  for each record receiveD.
    ///  
    /// SIMPLE RULE AS PER STATED ABOVE:  wish to update DADTree_Row?  Simple - just check that new implementation compiles etc
    ///    --> none of the DAD.*Selects methods require amendment since the attributes on this object are unchanged (i.e. only new methods added)
    /// </summary>
    public class DADTree_Row : External.XObj
    {
        /// <summary>
        /// The Reporter Spreadsheet recognises rows by an exact `is DADTree_Row` test and reads id
        /// from them. Returning plain XObj instances instead would make it skip those rows. Adding
        /// members here leaves that match intact.
        /// </summary>
        public bool HasChildren { get; set; }
    }
}
