/*
 * Covers branch rules through the same Session: which tip number brings an ad first, what a blank
 * search does, and a topic name the sheet doesn't know.
 */
using Xamarin.Forms;
using Xunit;

namespace LifeHacks.Tests
{
    /// <summary>
    /// The branches that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void Only_a_tip_whose_number_divides_by_3_shows_the_ad_first()
        {
            using var s = new Session();
            s.Tap("lh7.png");
            Assert.DoesNotContain("AD ", s.Tap("4 | Keep your phone dry at the beach"));
            s.Do("back");
            // Tip 3 divides by 3, so the ad line with its unit id prints before the tip page's
            // heading; tip 4 printed none.
            Assert.StartsWith("AD YOUR_ADMOB_INTERSTITIAL_UNIT_ID\n== main\n", s.Tap("3 | Stuck zipper?"));
        }

        [Fact]
        public void A_blank_search_brings_every_row_back()
        {
            using var s = new Session();
            s.Tap("lh5.png");
            var rows = s.Rows();
            s.Do("type gift");
            Assert.True(s.Rows().Length < rows.Length);
            // type with only spaces leaves a blank search, which must restore the same rows in the
            // same order.
            s.Do("type  ");
            Assert.Equal(rows, s.Rows());
        }

        [Fact]
        public void A_topic_that_no_case_names_leaves_the_list_empty()
        {
            using var s = new Session();
            s.Tap("lh1.png");
            // Calls bindData with Home directly, then Show reprints: the title stays Tech Tips but
            // no rows are listed.
            s.Phone.App.MainPage.FindByName<locationOption>("btm").bindData("Home");
            s.Phone.Show();
            Assert.Contains("    Tech Tips", s.Screen());
            Assert.Empty(s.Rows());
        }
    }
}
