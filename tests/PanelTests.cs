/*
 * Checks the server message and rating panels by their printed lines, each Session serving its own
 * data folder for the visible, image-only and hidden cases.
 */
using Xam.Forms.VideoPlayer;
using Xamarin.Forms;
using Xunit;

namespace LifeHacks.Tests
{
    /// <summary>
    /// Jobs 9 and 10: the server message and rating panels, and the filters they rest on.
    /// </summary>
    public class PanelTests
    {
        [Fact]
        public void The_server_message_shows_with_its_video_and_its_buttons_work()
        {
            using var s = new Session();
            var screen = string.Join("\n", s.Screen());
            // Element 14 is the message's close icon and 15 its Download Now button; the video
            // line shows its URL and that it is Playing.
            Assert.Contains("    video https://media.example/apps/quick-recipes.mp4 Playing\n 14 cl1.png\n    Try our new app\n    Quick Recipes\n 15 [Download Now]\n", screen);
            Assert.StartsWith("OPEN https://apps.example/quick-recipes\n", s.Tap("[Download Now]"));
            // Tapping 14 closes the message, whose text must leave the screen, and its player must
            // then be stopped (NotReady).
            Assert.DoesNotContain("Try our new app", s.Do("tap 14"));
            Assert.Equal(VideoStatus.NotReady, s.Phone.App.MainPage.FindByName<VideoPlayer>("videoPlayer1").Status);
        }

        [Fact]
        public void The_rating_prompt_shows_and_its_icon_opens_the_store_page()
        {
            using var s = new Session();
            Assert.Contains("    Enjoying the hacks? Rate us!", s.Screen());
            Assert.StartsWith("OPEN https://play.google.com/store/apps/details?id=com.example.lifehacks\n", s.Tap("rt2.png"));
            s.Do("tap 14");
            // The first tap 14 closes the server message as above; element 14 then belongs to the
            // rating panel, and the second tap must remove the prompt.
            Assert.DoesNotContain("Enjoying the hacks? Rate us!", s.Do("tap 14"));
        }

        [Fact]
        public void A_server_message_without_a_video_shows_its_image()
        {
            using var s = new Session("tests/data/image");
            var screen = string.Join("\n", s.Screen());
            Assert.Contains("    https://media.example/apps/quick-recipes.png\n    A message with a picture\n", screen);
            Assert.DoesNotContain("video", screen);
        }

        [Fact]
        public void No_panel_shows_for_a_message_not_visible_or_a_rating_of_another_app()
        {
            // Here the message isn't visible and the rating names another app, so neither the
            // close icon nor Download Now prints.
            using var s = new Session("tests/data/hidden");
            var screen = string.Join("\n", s.Screen());
            Assert.DoesNotContain("cl1.png", screen);
            Assert.DoesNotContain("Download Now", screen);
        }
    }
}
