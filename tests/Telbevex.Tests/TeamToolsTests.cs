/*
 * Drives the team list's tools through PhoneScreen and checks the outcome in the server's Store:
 * applying with a team code, signing out and removing the account. Apply is shared by the two
 * application tests, and each test starts its own AppSession.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.StandIn;
using Telbevex.Base.Rel;
using Telbevex.Server;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>The team list's tools: apply to a team, sign out, remove the account.</summary>
    [Collection("app")]
    public class TeamToolsTests
    {
        /// <summary>
        /// Opens the code prompt, types code into it, waits for the given reply and dismisses that
        /// reply with Ok; a reply that never shows fails the calling test.
        /// </summary>
        static void Apply(string code, string answer)
        {
            PhoneScreen.Tap("Apply to team");
            Assert.True(PhoneScreen.WaitFor("Enter the 8-digit team code"), PhoneScreen.Text);
            PhoneScreen.Type("field", code);
            PhoneScreen.Tap("Ok");
            Assert.True(PhoneScreen.WaitFor(answer), PhoneScreen.Text);
            PhoneScreen.Answer("Ok");
        }

        [Fact]
        public async Task ApplyingWithTheTeamsCodeShowsThePendingMembership()
        {
            await using var app = await AppSession.StartAsync();
            // The code 41414141 is expected to yield a pending membership, stored as a Rel from
            // parent 41 to user 100 with status RequestPending.
            Apply("41414141", "pending approval.");
            Assert.True(PhoneScreen.WaitFor("Civil Crew (pending approval)"), PhoneScreen.Text);
            var store = app.Server.Services.GetRequiredService<Store>();
            Assert.Contains(store.Rels, r => r.IdP == 41 && r.IdC == 100 && r.RtB == (int)Rel_Parent_User.enStatus.RequestPending);
        }

        [Fact]
        public async Task ApplyingWithAWrongCodeIsDenied()
        {
            await using var app = await AppSession.StartAsync();
            var store = app.Server.Services.GetRequiredService<Store>();
            var rels = store.Rels.Count;
            // Both a too-short code and an unknown eight-digit one are denied, and no Rel is added
            // for either.
            Apply("1234", "Team access is denied.");
            Apply("12345678", "Team access is denied.");
            Assert.Equal(rels, store.Rels.Count);
        }

        [Fact]
        public async Task SignOutAndRemoveAccountLeadBackToTheSignIn()
        {
            await using var app = await AppSession.StartAsync();
            PhoneScreen.Tap("Sign out");
            Assert.True(PhoneScreen.WaitFor("Signing in..."), PhoneScreen.Text);
            Assert.True(PhoneScreen.WaitFor("Electrical Crew", 30000), PhoneScreen.Text);

            // Remove account asks for confirmation; afterwards no team is listed and user 100 is
            // gone from the server.
            PhoneScreen.Tap("Remove account");
            PhoneScreen.Answer("Remove");
            Assert.True(PhoneScreen.WaitFor("No available teams", 30000), PhoneScreen.Text);
            Assert.DoesNotContain(app.Server.Services.GetRequiredService<Store>().Users, u => u.Id == 100);
        }
    }
}
