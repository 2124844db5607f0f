/*
 * An empty class with no members, so its rows carry no data.
 */
namespace Telbevex.Base.DataResults.SpreadsheetQuery
{
    public class ExternalAttributeRow
    {
    }
}
