/*
 * Opens activity 301's page and steps through its tabs to the ones that hold files. Opening a file
 * is checked three ways: the device's record of opened files names the cache path, the cached file
 * holds the expected text, and the popup closes. Submitting is checked on the server by polling
 * its Store until an event of the activity carries both files. The names, extensions and bytes are
 * then compared with the originals.
 */
using static Telbevex.Tests.AppSession;
using Microsoft.Maui.Controls;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Storage;
using Telbevex.MobileMAUI.AppWorkflows;
using Telbevex.MobileMAUI.Pages.DetailsActivity;
using Telbevex.MobileMAUI.Views.Attachments;
using Telbevex.MobileMAUI.Views.SubmitActivity;
using Telbevex.Base.Objects;
using Microsoft.Extensions.DependencyInjection;
using Telbevex.MobileMAUI.Views.DetailsFlyout;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>An activity's files: opened and shared from the attachments carousels through the file popup; added to the change set and submitted.</summary>
    [Collection("app")]
    public class FilesTests
    {
        /// <summary>
        /// Each wait allows ten seconds, and the failure message joins the reason with the current
        /// screen text.
        /// </summary>
        static void WaitUntil(Func<bool> done, string why) => Assert.True(Until(done, 10000), why + "\n" + PhoneScreen.Text);

        /// <summary>Taps the carousel item, then the popup's button; the device was handed the file, kept in the cache folder (unzipped when compressed).</summary>
        static void OpenFromCarousel(string item, string button, string device, int fileId, string contents)
        {
            Assert.True(PhoneScreen.WaitFor($"[ {item} ]", 30000), PhoneScreen.Text);
            PhoneScreen.Tap(item);
            Assert.True(PhoneScreen.WaitFor("File Options"), PhoneScreen.Text);
            PhoneScreen.Tap(button);
            // The expected cache name is built from 30, the file id and .txt.
            var path = Path.Combine(FileSystem.CacheDirectory, $"30_{fileId}.txt");
            WaitUntil(() => DeviceStandIn.Opened.Any(o => o.StartsWith($"{device}: {path}")), device);
            Assert.Equal(contents, File.ReadAllText(path));
            WaitUntil(() => !PhoneScreen.Text.Contains("File Options"), "popup closed");
        }

        [Fact]
        public async Task OpeningAFileFromACarouselPutsItsBytesInTheCache()
        {
            await using var app = await AppSession.StartOnActivityAsync(301);
            NextUntil("Change Log");
            OpenFromCarousel("inspection-notes.txt 175 B", "Open", "open file", 602, "Oil level 72.5; no leaks found on T1.");
            NextUntil("Reference Materials");
            OpenFromCarousel("T1-datasheet.txt 45 B", "Share", "share file", 603, "Transformer T1 datasheet: 11kV/400V, 1000kVA.");
            Assert.Empty(PhoneScreen.Errors);
        }

        [Fact]
        public async Task AddedFilesGoWithTheSubmit()
        {
            await using var app = await AppSession.StartOnActivityAsync(301);
            var dir = Directory.CreateTempSubdirectory("telbevex-pick-").FullName;
            File.WriteAllText(Path.Combine(dir, "site-notes.txt"), "Gland replaced.");
            // The photo is 44 bytes: two bytes, 40 zeros, two bytes. Its exact bytes are compared
            // after upload.
            File.WriteAllBytes(Path.Combine(dir, "gland.jpg"), new byte[] { 0xFF, 0xD8 }.Concat(new byte[40]).Concat(new byte[] { 0xFF, 0xD9 }).ToArray());
            NextUntil("Finalise");
            AttachmentsCarousel_VM added = null;
            // The attachments carousel is found through the tab view models. Single fails unless
            // exactly one tab holds a submit view.
            UiLoop.Invoke(() => added = Page().TabPages.Select(t => ((DetailsTabItem_VM)t).vm_View).OfType<SubmitActivity_VM>().Single().vm_Attachments);
            // Each pick precedes the tap of its button, and the command must answer an empty
            // string.
            Assert.Equal("", PhoneScreen.Do("pick " + Path.Combine(dir, "site-notes.txt")));
            PhoneScreen.Tap("Attach file");
            WaitUntil(() => added.Attachments.Count == 1 && !added.IsBusy, "file attached");
            Assert.Equal("", PhoneScreen.Do("pick " + Path.Combine(dir, "gland.jpg")));
            PhoneScreen.Tap("Take photo");
            // The count is checked together with IsBusy, so the wait ends only after the second
            // add has finished.
            WaitUntil(() => added.Attachments.Count == 2 && !added.IsBusy, "two files added");
            UiLoop.Invoke(() => ((CarouselItemChangeSet_VM)added.Attachments[0]).OpenFile());
            // 15 bytes is the length of "Gland replaced.". An added file opens from the cache
            // under its own name, not the id-based one.
            WaitUntil(() => DeviceStandIn.Opened.Contains($"open file: {Path.Combine(FileSystem.CacheDirectory, "site-notes.txt")} (15 bytes)"), "added file opened");
            PhoneScreen.Tap("Submit");
            var store = app.Server.Services.GetRequiredService<Telbevex.Server.Store>();
            // The wait ends once one of the activity's events holds 2 files, so the event checked
            // next carries both uploads.
            WaitUntil(() => store.Activities.Single(a => a.Id == 301).UserDrivenEvents.Any(u => u.Files?.Count == 2), "uploaded");
            var files = store.Activities.Single(a => a.Id == 301).UserDrivenEvents.Last().Files.Select(f => store.Files.Single(x => x.Id == f.Id)).ToList();
            Assert.Equal(new[] { "site-notes.txt", "gland.jpg" }, files.Select(f => f.D));
            // The order follows the order of adding: the text file first, then the photo.
            Assert.Equal(new[] { ".txt", ".jpg" }, files.Select(f => f.SystemAtts.Single(a => a.Id == 1104).DataRec.V));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "site-notes.txt")), files[0].Contents);
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "gland.jpg")), files[1].Contents);
            Assert.Empty(PhoneScreen.Errors);
        }
    }
}
