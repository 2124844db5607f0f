
namespace Telbevex.TrafficRouter.BaseCore
{
    // Named by the Tuple2 ..._QueryResults answer only; no mobile operation returns it.
    public partial class Telbevex_Base_DataResults_SpreadsheetQuery_QueryResults
    {
    }
}
