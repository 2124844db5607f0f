/*
 * Turns a bare file name into a local file path.
 */
namespace Telbevex.TrafficRouter.BaseSQLite
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
