// Stands in for MAUI Essentials (Microsoft.Maui.ApplicationModel / Devices / Storage / Networking / Media /
// Devices.Sensors / ApplicationModel.DataTransfer) on this machine: app data under TELBEVEX_APPDATA, SecureStorage as
// a JSON file there, Connectivity online unless TELBEVEX_OFFLINE=1, the main thread as the phone's UI loop, and
// device features (launcher, share, map, pickers, camera, GPS) recorded in DeviceStandIn and answered from it.
using System.Text.Json;
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.StandIn
{
    /// <summary>What the device was asked to do (Opened) and the answers it gives next (set by the console or a test).</summary>
    public static class DeviceStandIn
    {
        public static readonly List<string> Opened = new();
        public static readonly Queue<string> NextPickedFiles = new();
        public static Devices.Sensors.Location Location { get; set; } = new(51.5, -0.12);
        public static bool CameraAvailable { get; set; } = true;
        static bool? offline;
        /// <summary>No network: set from code, else when the environment variable TELBEVEX_OFFLINE is 1.</summary>
        public static bool Offline
        {
            get => offline ?? Environment.GetEnvironmentVariable("TELBEVEX_OFFLINE") == "1";
            set => offline = value;
        }
        internal static void Record(string what) { lock (Opened) Opened.Add(what); PhoneScreen.Note(what); }
        internal static Storage.FileResult Pick(string what)
        {
            Record(what);
            return NextPickedFiles.TryDequeue(out var f) && f != null ? new Storage.FileResult(f) : null;
        }
    }
}

namespace Microsoft.Maui.Storage
{
    public interface IFileSystem
    {
        string AppDataDirectory { get; }
        string CacheDirectory { get; }
    }

    public sealed class FileSystem : IFileSystem
    {
        public static IFileSystem Current { get; } = new FileSystem();
        string IFileSystem.AppDataDirectory => AppDataDirectory;
        string IFileSystem.CacheDirectory => CacheDirectory;
        static string Dir(string sub)
        {
            var root = Environment.GetEnvironmentVariable("TELBEVEX_APPDATA");
            if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "telbevex-appdata");
            return Directory.CreateDirectory(Path.Combine(root, sub)).FullName;
        }
        public static string AppDataDirectory => Dir("files");
        public static string CacheDirectory => Dir("cache");
        internal static string Root => Directory.GetParent(AppDataDirectory)!.FullName;
    }

    /// <summary>Keys and values in securestorage.json beside the app-data folder.</summary>
    public static class SecureStorage
    {
        static readonly object gate = new();
        /// <summary>
        /// Values are written as plain JSON text, unlike MAUI's SecureStorage, which encrypts them
        /// with the platform's keystore or keychain.
        /// </summary>
        static string FilePath => Path.Combine(FileSystem.Root, "securestorage.json");
        static Dictionary<string, string> Load() => File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new();
        public static Task<string> GetAsync(string key) { lock (gate) return Task.FromResult(Load().GetValueOrDefault(key)); }
        public static Task SetAsync(string key, string value)
        {
            lock (gate) { var d = Load(); d[key] = value; File.WriteAllText(FilePath, JsonSerializer.Serialize(d)); }
            return Task.CompletedTask;
        }
        public static bool Remove(string key) { lock (gate) { var d = Load(); var r = d.Remove(key); File.WriteAllText(FilePath, JsonSerializer.Serialize(d)); return r; } }
        public static void RemoveAll() { lock (gate) File.Delete(FilePath); }
    }

    public class FileBase
    {
        public FileBase(string fullPath) { FullPath = fullPath; FileName = Path.GetFileName(fullPath); }
        public string FullPath { get; }
        public string FileName { get; set; }
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }
    public class ReadOnlyFile : FileBase { public ReadOnlyFile(string fullPath) : base(fullPath) { } }
    public class FileResult : FileBase { public FileResult(string fullPath) : base(fullPath) { } }

    public class PickOptions { public string PickerTitle { get; set; } }

    public static class FilePicker
    {
        public static Task<IEnumerable<FileResult>> PickMultipleAsync(PickOptions options = null)
        {
            var first = DeviceStandIn.Pick("file picker: " + options?.PickerTitle);
            if (first == null) return Task.FromResult<IEnumerable<FileResult>>(null);
            var all = new List<FileResult> { first };
            while (DeviceStandIn.NextPickedFiles.TryDequeue(out var f)) all.Add(new FileResult(f));
            return Task.FromResult<IEnumerable<FileResult>>(all);
        }
    }
}

namespace Microsoft.Maui.Media
{
    public class MediaPickerOptions { public string Title { get; set; } }
    public interface IMediaPicker
    {
        bool IsCaptureSupported { get; }
        Task<Storage.FileResult> PickPhotoAsync(MediaPickerOptions options = null);
        Task<Storage.FileResult> CapturePhotoAsync(MediaPickerOptions options = null);
    }
    public sealed class MediaPicker : IMediaPicker
    {
        public static IMediaPicker Default { get; } = new MediaPicker();
        public bool IsCaptureSupported => DeviceStandIn.CameraAvailable;
        public Task<Storage.FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Task.FromResult(DeviceStandIn.Pick("photo picker: " + options?.Title));
        public Task<Storage.FileResult> CapturePhotoAsync(MediaPickerOptions options = null) => Task.FromResult(DeviceStandIn.Pick("camera: " + options?.Title));
    }
}

namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }
    public static class Connectivity
    {
        /// <summary>
        /// Only None or Internet can come out here. MAUI reports the device's actual network state,
        /// which can also be Local or ConstrainedInternet.
        /// </summary>
        public static NetworkAccess NetworkAccess => DeviceStandIn.Offline ? NetworkAccess.None : NetworkAccess.Internet;
    }
}

namespace Microsoft.Maui.Devices
{
    public readonly record struct DeviceIdiom(string Name)
    {
        public static DeviceIdiom Phone { get; } = new("Phone");
        public static DeviceIdiom Tablet { get; } = new("Tablet");
        public override string ToString() => Name;
    }
    public readonly record struct DevicePlatform(string Name)
    {
        public static DevicePlatform Android { get; } = new("Android");
        public static DevicePlatform iOS { get; } = new("iOS");
        public override string ToString() => Name;
    }
    public enum DeviceType { Unknown, Physical, Virtual }

    public interface IDeviceInfo { DeviceIdiom Idiom { get; } }
    /// <summary>An Android phone; TELBEVEX_IDIOM=Tablet makes it a tablet.</summary>
    public sealed class DeviceInfo : IDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfo();
        /// <summary>
        /// Model, manufacturer, version, platform and device type are fixed values here, unlike
        /// MAUI, which reads them from the device.
        /// </summary>
        public static string Model => "Console";
        public static string Manufacturer => "Telbevex";
        public static string Name => Environment.MachineName;
        public static Version Version => new(14, 0);
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => Environment.GetEnvironmentVariable("TELBEVEX_IDIOM") == "Tablet" ? DeviceIdiom.Tablet : DeviceIdiom.Phone;
        public static DeviceType DeviceType => DeviceType.Virtual;
        DeviceIdiom IDeviceInfo.Idiom => Idiom;
    }
}

namespace Microsoft.Maui.Devices.Sensors
{
    public class Location
    {
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
    }
    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }
    public class GeolocationRequest
    {
        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }
    public static class Geolocation
    {
        /// <summary>
        /// The request's accuracy is ignored and the same stored location comes back every time,
        /// unlike MAUI, which asks the device's location services.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request = null) { DeviceStandIn.Record("gps: location"); return Task.FromResult(DeviceStandIn.Location); }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public interface IAppInfo
    {
        string Name { get; }
        string PackageName { get; }
        string VersionString { get; }
        string BuildString { get; }
    }
    /// <summary>The entry assembly's name and version.</summary>
    public sealed class AppInfo : IAppInfo
    {
        public static IAppInfo Current { get; } = new AppInfo();
        static System.Reflection.AssemblyName Entry => (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly).GetName();
        public static string Name => Entry.Name;
        /// <summary>
        /// Built from the entry assembly's name, unlike MAUI, which reports the package name of the
        /// installed app.
        /// </summary>
        public static string PackageName => "com.telbevex." + Entry.Name?.ToLowerInvariant();
        public static Version Version => Entry.Version ?? new Version(1, 0);
        public static string VersionString => $"{Version.Major}.{Version.Minor}.{Math.Max(0, Version.Build)}";
        public static string BuildString => Math.Max(0, Version.Revision).ToString();
        string IAppInfo.Name => Name;
        string IAppInfo.PackageName => PackageName;
        string IAppInfo.VersionString => VersionString;
        string IAppInfo.BuildString => BuildString;
    }

    /// <summary>Versions seen before, kept in versions.txt beside the app-data folder.</summary>
    public static class VersionTracking
    {
        static readonly string[] seen;
        /// <summary>
        /// Runs on the first use of the class and appends the current version and build to
        /// versions.txt. The first-launch flags therefore compare against launches before this one,
        /// which MAUI keeps in app preferences instead.
        /// </summary>
        static VersionTracking()
        {
            var file = Path.Combine(Storage.FileSystem.Root, "versions.txt");
            seen = File.Exists(file) ? File.ReadAllLines(file) : Array.Empty<string>();
            var me = CurrentVersion + "|" + CurrentBuild;
            if (!seen.Contains(me)) File.AppendAllLines(file, new[] { me });
        }
        public static string CurrentVersion => AppInfo.VersionString;
        public static string CurrentBuild => AppInfo.BuildString;
        public static bool IsFirstLaunchEver => seen.Length == 0;
        public static bool IsFirstLaunchForCurrentVersion => !seen.Any(s => s.StartsWith(CurrentVersion + "|"));
        public static bool IsFirstLaunchForCurrentBuild => !seen.Contains(CurrentVersion + "|" + CurrentBuild);
    }

    /// <summary>The phone's UI thread: the stand-in's UI loop when it runs, else whatever thread calls.</summary>
    public static class MainThread
    {
        public static bool IsMainThread => UiLoop.IsUiThread;
        public static void BeginInvokeOnMainThread(Action action) { if (IsMainThread) action(); else UiLoop.Post(action); }
        public static Task InvokeOnMainThreadAsync(Action action) => InvokeOnMainThreadAsync(() => { action(); return true; });
        static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            if (IsMainThread) return Task.FromResult(func());
            var tcs = new TaskCompletionSource<T>();
            UiLoop.Post(() => { try { tcs.SetResult(func()); } catch (Exception e) { tcs.SetException(e); } });
            return tcs.Task;
        }
        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => InvokeOnMainThreadAsync<Task>(funcTask).Unwrap();
    }

    public static class Platform
    {
        /// <summary>The activity the host created (Android.App.Activity), as MAUI's Android platform keeps it.</summary>
        public static object CurrentActivity { get; internal set; }
    }

    /// <summary>Every permission is granted on this machine (named by the app only in a using static).</summary>
    public static class Permissions { }

    public class OpenFileRequest
    {
        public OpenFileRequest(string title, Storage.FileBase file) { Title = title; File = file as Storage.ReadOnlyFile ?? new Storage.ReadOnlyFile(file.FullPath); }
        public string Title { get; set; }
        public Storage.ReadOnlyFile File { get; set; }
    }

    public interface ILauncher
    {
        Task<bool> OpenAsync(string uri);
        Task<bool> OpenAsync(OpenFileRequest request);
    }
    public sealed class Launcher : ILauncher
    {
        public static ILauncher Default { get; } = new Launcher();
        public static Task<bool> OpenAsync(OpenFileRequest request) => Default.OpenAsync(request);
        /// <summary>
        /// Nothing is opened and the answer is always true, unlike MAUI, which hands the URI to the
        /// system.
        /// </summary>
        Task<bool> ILauncher.OpenAsync(string uri) { DeviceStandIn.Record("open: " + uri); return Task.FromResult(true); }
        Task<bool> ILauncher.OpenAsync(OpenFileRequest request)
        {
            if (!File.Exists(request.File.FullPath)) throw new FileNotFoundException("File not found", request.File.FullPath);
            DeviceStandIn.Record($"open file: {request.File.FullPath} ({new FileInfo(request.File.FullPath).Length} bytes)");
            return Task.FromResult(true);
        }
    }

    public enum NavigationMode { None, Default, Bicycling, Driving, Transit, Walking }
    public class MapLaunchOptions
    {
        public string Name { get; set; }
        public NavigationMode NavigationMode { get; set; }
    }
    public static class Map
    {
        public static Task OpenAsync(Devices.Sensors.Location location, MapLaunchOptions options = null)
        {
            DeviceStandIn.Record($"map: {location.Latitude},{location.Longitude} {options?.Name} {options?.NavigationMode}".TrimEnd());
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    public class ShareFile : Storage.FileBase { public ShareFile(string fullPath) : base(fullPath) { } }
    public class ShareFileRequest
    {
        public ShareFileRequest(ShareFile file) => File = file;
        public ShareFile File { get; set; }
    }
    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            if (!File.Exists(request.File.FullPath)) throw new FileNotFoundException("File not found", request.File.FullPath);
            DeviceStandIn.Record("share file: " + request.File.FullPath);
            return Task.CompletedTask;
        }
    }
}
