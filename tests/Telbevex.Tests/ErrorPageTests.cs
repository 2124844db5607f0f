/*
 * Stops the server under a running session to reach the error page, then starts a new server on
 * the same port. The app keeps its stored address, so it can reach the new server. The report test
 * reads the restarted server's Store to check what the report carried.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.StandIn;
using Telbevex.Server;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>A failed call shows the error page, whose report reaches support.</summary>
    [Collection("app")]
    public class ErrorPageTests
    {
        [Fact]
        public async Task ServerStoppedDuringTeamRefreshShowsTheErrorAndTheReportReachesTheServer()
        {
            await using var app = await AppSession.StartAsync();
            await app.Server.StopAsync();
            PhoneScreen.Tap("Refresh");
            Assert.True(PhoneScreen.WaitFor("Network error.", 30000), PhoneScreen.Text);
            Assert.Contains("Send Details To Support", PhoneScreen.Text);

            // The port comes from BaseUrl, so the new server answers at the address the app stored
            // at start.
            var (server, _) = await ServerHost.StartAsync(port: new Uri(app.BaseUrl).Port);
            await using var restarted = server;
            PhoneScreen.Tap("Send Details To Support");
            Assert.True(PhoneScreen.WaitFor("Support has been successfully notified.", 30000), PhoneScreen.Text);
            PhoneScreen.Answer("OK");
            Assert.True(PhoneScreen.WaitFor("Electrical Crew", 30000), PhoneScreen.Text);
            // Assert.Single also fails if more than one report reached this server.
            var report = Assert.Single(server.Services.GetRequiredService<Store>().Reports);
            Assert.Contains("field.user@telbevex.test", report);
            Assert.Contains("ProjectSelection", report);
            Assert.Contains("HttpRequestException", report);
        }

        [Fact]
        public async Task AfterAFailedSignInBackSignsInOnceTheServerIsBack()
        {
            // serverDown makes sign-in fail at start, and signedIn: false skips the wait for the
            // team list.
            await using var app = await AppSession.StartAsync(signedIn: false, serverDown: true);
            Assert.True(PhoneScreen.WaitFor("Error during cloud sign-in.", 30000), PhoneScreen.Text);
            var (server, _) = await ServerHost.StartAsync(port: new Uri(app.BaseUrl).Port);
            await using var restarted = server;
            PhoneScreen.Tap("Back");
            Assert.True(PhoneScreen.WaitFor("Electrical Crew", 30000), PhoneScreen.Text);
        }
    }
}
