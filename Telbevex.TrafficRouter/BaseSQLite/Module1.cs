/*
 * Holds a process-wide DebugConstants reference, assigned by each PipelineSQLite constructor.
 */
namespace Telbevex.TrafficRouter.BaseSQLite
{
    using Telbevex.Base;

    public static class Module1
    {
        public static DebugConstants debugConstants { get; set; } = null;
    }
}
