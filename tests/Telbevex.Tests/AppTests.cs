/*
 * Checks two things: the screen reached after sign-in in a fresh session, and the value converters
 * called directly with no app at all. The sign-in test drives the one shared screen, so the class
 * sits in the "app" collection; the converter test starts no session.
 */
using Microsoft.Maui.StandIn;
using Telbevex.MobileMAUI.Resources.Converters;
using Xunit;

namespace Telbevex.Tests
{
    /// <summary>The app started as the example program starts it, against the server replacement.</summary>
    [Collection("app")]
    public class AppTests
    {
        [Fact]
        public async Task SignInLeadsToTheUsersTeams()
        {
            // await using stops the screen and the server at the end even when an assertion fails,
            // so the next test in the collection starts on a clean screen.
            await using var app = await AppSession.StartAsync();
            var screen = PhoneScreen.Text;
            Assert.Contains("Select Team", screen);
            Assert.Contains("Field User", screen);
            Assert.Contains("Substation Upgrade", screen);
            Assert.Contains("Survey Team (pending approval)", screen);
        }

        [Fact]
        public void ConvertersFollowTheirRules()
        {
            // The local helper passes no culture and the object target type, so each converter's
            // raw boxed result is checked; for example, BoolToHeight with parameter "40" gives the
            // double 40 for true and 0 for false.
            object Convert(Microsoft.Maui.Controls.IValueConverter c, object v, object p = null) => c.Convert(v, typeof(object), p, null);
            Assert.Equal(true, Convert(new BoolNotConverter(), false));
            Assert.Equal(false, Convert(new BoolNotConverter(), true));
            Assert.Equal(true, Convert(new IntToBoolConverter(), 3));
            Assert.Equal(false, Convert(new IntToBoolConverter(), 0));
            Assert.Equal(true, Convert(new ListHasItemsConverter(), new List<int> { 1 }));
            Assert.Equal(false, Convert(new ListHasItemsConverter(), new List<int>()));
            Assert.Equal(true, Convert(new StringNullOrEmptyBoolConverter(), "text"));
            Assert.Equal(false, Convert(new StringNullOrEmptyBoolConverter(), ""));
            Assert.Equal(true, Convert(new StringNotNullOrEmptyBoolConverter(), null));
            Assert.Equal(true, Convert(new ValueNullBoolConverter(), new object()));
            Assert.Equal(true, Convert(new ValueNotNullBoolConverter(), null));
            Assert.Equal(40d, Convert(new BoolToHeight(), true, "40"));
            Assert.Equal(0d, Convert(new BoolToHeight(), false, "40"));
            Assert.Equal(Microsoft.Maui.Graphics.Color.FromRgb(10, 20, 30), Convert(new TupleIntToColorConverter(), Tuple.Create(10, 20, 30)));
            Assert.Equal(Microsoft.Maui.Graphics.Colors.Red, Convert(new StringToColorConverter(), "Red"));
            Assert.Equal(Microsoft.Maui.Graphics.Color.FromArgb("#112233"), Convert(new StringToColorConverter(), "#112233"));
        }
    }
}
