// Stands in for the Telbevex master server and the activity-engine (AE) server, which can't be had here.
// dotnet run --project stubs/Server -- [port, default 5080] [data file, default data.json beside the program]
namespace Telbevex.Server
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            string dataPath = args.Length > 1 ? args[1] : ServerHost.DefaultDataPath;
            var (app, baseUrl) = await ServerHost.StartAsync(dataPath, port);
            Console.WriteLine($"Telbevex and AE servers' stand-in at {baseUrl} (data: {dataPath}); Ctrl+C stops it.");
            await app.WaitForShutdownAsync();
        }
    }
}
