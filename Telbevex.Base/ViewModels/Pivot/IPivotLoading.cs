/*
 * Declares the async steps of pivot loading. BuildTable yields a string, and the other three
 * methods take a table reference string beside the same PivotCore_VM.
 */
using Telbevex.Base.DataResults;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telbevex.Base.ViewModels.Pivot
{
    public interface IPivotLoading
    {
        Task<string> BuildTable(PivotCore_VM core);
        Task<List<spPivot_Folders2_Row>> FetchChildren_Folders(PivotCore_VM core, string tempTableRef, int level, int isFinalLevel, int sortOnPivotTree);
        Task<List<spPivot_Activities2_Row>> FetchChildren_Activities(PivotCore_VM core, string tempTableRef, int maxResults);
        Task DropTempTable(PivotCore_VM core, string tempTableRef);
    }
}
