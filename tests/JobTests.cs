using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using PanCardView.Controls;
using Xam.Forms.VideoPlayer;
using Xamarin.Forms;
using Xunit;

namespace LifeHacks.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, acting as a user would through the phone stand-in.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Start_online_shows_each_video_image_in_the_carousel_with_its_indicator()
        {
            using var s = new Session();
            var screen = s.Screen();
            Assert.Equal("== MainPage", screen[0]);
            Assert.Equal("  1 https://media.example/lifehacks/fold-shirt.jpg", screen[1]);
            Assert.Equal("  2 https://media.example/lifehacks/egg-glass.jpg", screen[2]);
            Assert.DoesNotContain("    loading", screen);
            // The carousel, found by its name castList, must end with the indicators control after
            // its item views.
            Assert.IsType<IndicatorsControl>(s.Phone.App.MainPage.FindByName<PanCardView.CarouselView>("castList").Children.Last());
        }

        [Fact]
        public void Start_online_with_a_bad_database_answer_hides_the_spinner_and_collapses_the_carousel()
        {
            using var s = new Session("tests/data/broken");
            // Where the online start numbers the first carousel image as element 1, here element 1
            // is already the first tile image, so the carousel lists no item.
            Assert.Equal(new[] { "== MainPage", "  1 lh1.png" }, s.Screen().Take(2));
            var page = s.Phone.App.MainPage;
            // Collapsed means a HeightRequest of 0, where a view's default is -1.
            Assert.Equal(0, page.FindByName<PanCardView.CarouselView>("castList").HeightRequest);
            Assert.False(page.FindByName<ActivityIndicator>("pbar1").IsVisible || page.FindByName<ActivityIndicator>("pbar1").IsRunning);
        }

        [Fact]
        public void Start_offline_collapses_the_carousel_and_alerts()
        {
            // The commands go to the host's standard input; quit ends its loop so it exits with
            // code 0, which RunOffline asserts.
            var output = RunOffline("quit\n");
            Assert.StartsWith("ALERT Alert: No internet connectivity [Ok]\n== MainPage\n  1 lh1.png\n", output);
        }

        [Fact]
        public void Featured_video_plays_on_its_page_and_stops_when_the_page_leaves()
        {
            using var s = new Session();
            // Tap looks up the number of the line reading exactly this URL and sends "tap N",
            // returning only what that command printed.
            var screen = s.Tap("https://media.example/lifehacks/fold-shirt.jpg");
            Assert.Contains("== videoPlayer\n    Fold a shirt in two seconds\n    video https://media.example/lifehacks/fold-shirt.mp4 Playing controls\n", screen);
            var page = s.Phone.Top;
            Assert.StartsWith("== MainPage", s.Do("back"));
            Assert.Equal(VideoStatus.NotReady, page.FindByName<VideoPlayer>("videoPlayer1").Status);
        }

        [Fact]
        public void A_tile_opens_the_sheet_with_its_tips_shuffled_and_the_close_icon_closes_it()
        {
            using var s = new Session();
            var spinner = s.Phone.App.MainPage.FindByName<ActivityIndicator>("pbar1");
            // Forces the spinner on so the test can see that opening the sheet turns it off.
            spinner.IsRunning = spinner.IsVisible = true;
            s.Tap("lh2.png");
            Assert.Contains("    Food Hacks", s.Screen());
            Assert.False(spinner.IsVisible || spinner.IsRunning);
            var rows = s.Rows();
            Assert.Equal(100, rows.Length);
            Assert.Contains("1 | cook asparagus", rows);
            // Ordering by the leading tip number must change the list, so the 100 rows are not
            // shown in number order; a shuffle landing in order by chance is negligible.
            Assert.NotEqual(rows.OrderBy(r => int.Parse(r.Split(' ')[0])), rows);
            // cl1.png is the close icon; afterwards the topic title and every row are gone.
            s.Tap("cl1.png");
            Assert.DoesNotContain("    Food Hacks", s.Screen());
            Assert.Empty(s.Rows());
        }

        [Fact]
        public void Random_tile_lists_the_tips_of_Persons()
        {
            using var s = new Session();
            s.Tap("lh7.png");
            var rows = s.Rows();
            // The Persons tips may come in any order, so they are sorted before comparing.
            Assert.Equal(new[] { "1 | Cold coffee without the ice", "2 | Label your cables", "3 | Stuck zipper?", "4 | Keep your phone dry at the beach" }, rows.OrderBy(r => r));
        }

        [Fact]
        public void Random_tile_with_a_bad_database_answer_lists_no_tips()
        {
            using var s = new Session("tests/data/broken");
            s.Tap("lh7.png");
            Assert.Empty(s.Rows());
        }

        [Fact]
        public void Random_tile_offline_alerts()
        {
            // Splitting the output on the alert text gives one piece more than there are alerts,
            // so Length - 1 == 2 means one alert at start and one for tapping element 7.
            var output = RunOffline("tap 7\nquit\n");
            Assert.Equal(2, output.Split("ALERT Alert: No internet connectivity [Ok]").Length - 1);
            Assert.DoesNotContain(" | ", output);
        }

        [Fact]
        public void Search_keeps_the_rows_whose_teaser_contains_the_text_in_any_case()
        {
            using var s = new Session();
            s.Tap("lh6.png");
            s.Do("type PASSPORT");
            // The one row kept holds "passport" in lower case, so the match ignores case.
            Assert.Equal(new[] { "7 | Email yourself a scan of your passport" }, s.Rows());
        }

        [Fact]
        public void Selecting_a_tip_opens_its_page_with_the_full_text_on_a_colour()
        {
            using var s = new Session();
            s.Tap("lh7.png");
            var printed = s.Tap("1 | Cold coffee without the ice");
            // Tip 1 doesn't divide by 3, so no interstitial "AD " line comes before the page.
            Assert.DoesNotContain("AD ", printed);
            Assert.Equal("== main", s.Screen()[0]);
            Assert.Equal("    Cold coffee without the ice? Freeze leftover coffee in an ice tray and use those cubes instead, so the drink never gets watery.", s.Screen()[1]);
            Assert.NotEqual(Color.Default, s.Phone.Top.FindByName<Grid>("mainGrid").BackgroundColor);
        }

        [Fact]
        public void The_tip_page_shares_its_text()
        {
            using var s = new Session();
            s.Tap("lh7.png");
            s.Tap("2 | Label your cables");
            Assert.StartsWith("SHARE Facts: Label your cables with bread clips: write the device on each clip and fasten it near the plug.\n", s.Tap("TabIcons/share2.png"));
        }

        [Fact]
        public void The_buttons_open_the_store_the_developer_and_the_policy_and_share_the_app()
        {
            using var s = new Session();
            Assert.StartsWith("OPEN https://play.google.com/store/apps/details?id=com.example.lifehacks\n", s.Tap("[Rate]"));
            Assert.StartsWith("SHARE Life Hacks: Hi This app is really awesome", s.Tap("[Share]"));
            Assert.StartsWith("OPEN https://play.google.com/store/apps/developer?id=Example+Games\n", s.Tap("[More Apps]"));
            Assert.StartsWith("OPEN https://apps.example/life-hacks\n", s.Tap("[Privacy Policy]"));
        }

        [Fact]
        public async System.Threading.Tasks.Task ArrayToImageConverter_turns_bytes_into_an_image_and_anything_else_into_null()
        {
            var converter = new ArrayToImageConverter();
            var image = (StreamImageSource)converter.Convert(new byte[] { 1, 2, 3 }, typeof(ImageSource), null, null);
            // Reads the stream twice: the source must hand out a fresh stream with all three bytes
            // on each load, not one already read to its end.
            for (var load = 0; load < 2; load++)
            {
                var stream = new MemoryStream();
                (await image.Stream(CancellationToken.None)).CopyTo(stream);
                Assert.Equal(new byte[] { 1, 2, 3 }, stream.ToArray());
            }
            // Anything but a byte array, a URL string included, converts to null.
            Assert.Null(converter.Convert("https://media.example/a.png", typeof(ImageSource), null, null));
        }

        /// <summary>
        /// Runs the phone stand-in with no network but loopback, as a phone in flight mode.
        /// </summary>
        static string RunOffline(string commands)
        {
            var host = new ProcessStartInfo("unshare", $"-n dotnet \"{Path.Combine(AppContext.BaseDirectory, "Host.dll")}\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
            using var process = Process.Start(host);
            process.StandardInput.Write(commands);
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            return output;
        }
    }
}
