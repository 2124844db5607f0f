using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.MobileMAUI.Views.Attachments;
using Telbevex.MobileMAUI.Views.SubmitActivity;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>An activity's files: opened and shared from the attachments carousels through the file popup; added to the change set and submitted.</summary>
    [Collection("app")]
    public class FilesTests
    {
        static ActivityDetails2_VM Page() { ActivityDetails2_VM vm = null; UiLoop.Invoke(() => vm = (ActivityDetails2_VM)Shell.Current.CurrentPage.BindingContext); return vm; }

        static async Task<AppSession> OpenActivity301()
        {
            var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Electrical Crew TM");
            Assert.True(PhoneScreen.WaitFor("Browse", 30000), PhoneScreen.Text);
            UiLoop.Invoke(() => Navigate.ActivityDetails(301));
            Assert.True(PhoneScreen.WaitFor("Ref: 301", 30000), PhoneScreen.Text);
            return app;
        }

        static void ShowTab(string text)
        {
            while (true)
            {
                string tab = null;
                UiLoop.Invoke(() => tab = Page().SelectedTabText);
                if (tab == text) return;
                PhoneScreen.Tap("Next");
                for (bool busy = true; busy; Thread.Sleep(20)) UiLoop.Invoke(() => busy = Page().IsBusy);
            }
        }

        static void WaitUntil(Func<bool> done, string why)
        {
            for (int i = 0; i < 500 && !done(); i++) Thread.Sleep(20);
            Assert.True(done(), why + "\n" + PhoneScreen.Text);
        }

        /// <summary>Taps the carousel item, then the popup's button; the device was handed the file, kept in the cache folder (unzipped when compressed).</summary>
        static void OpenFromCarousel(string item, string button, string device, int fileId, string contents)
        {
            Assert.True(PhoneScreen.WaitFor($"[ {item} ]", 30000), PhoneScreen.Text);
            PhoneScreen.Tap(item);
            Assert.True(PhoneScreen.WaitFor("File Options"), PhoneScreen.Text);
            PhoneScreen.Tap(button);
            var path = Path.Combine(FileSystem.CacheDirectory, $"30_{fileId}.txt");
            WaitUntil(() => DeviceStandIn.Opened.Any(o => o.StartsWith($"{device}: {path}")), device);
            Assert.Equal(contents, File.ReadAllText(path));
            WaitUntil(() => !PhoneScreen.Text.Contains("File Options"), "popup closed");
        }

        [Fact]
        public async Task OpeningAFileFromACarouselPutsItsBytesInTheCache()
        {
            await using var app = await OpenActivity301();
            ShowTab("Change Log");
            OpenFromCarousel("inspection-notes.txt 175 B", "Open", "open file", 602, "Oil level 72.5; no leaks found on T1.");
            ShowTab("Reference Materials");
            OpenFromCarousel("T1-datasheet.txt 45 B", "Share", "share file", 603, "Transformer T1 datasheet: 11kV/400V, 1000kVA.");
            Assert.Empty(PhoneScreen.Errors);
        }
    }
}
