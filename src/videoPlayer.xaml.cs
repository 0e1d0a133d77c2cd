/*
 * Page that shows a caption and plays a video from a URL, with the transport controls forced
 * visible. Playback is stopped when the page disappears. The handlers for completion, errors and
 * status updates are empty, so those events cause no action.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xam.Forms.VideoPlayer;


namespace LifeHacks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class videoPlayer : ContentPage
    {
        public videoPlayer(string url,string txt)
        {
            InitializeComponent();
            txt1.Text = txt;
            // Initialize using a video URL:
            videoPlayer1.Source = new UriVideoSource
            {
                Uri = url
            };

            //Force the control transport to be always shown
            videoPlayer1.ShowTransportControls();

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Without this stop, the video could keep playing after the user navigates away from
            // the page.
            videoPlayer1.Stop();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void VideoPlayer_PlayCompletion(object sender, EventArgs e)
        {
        }

        private void VideoPlayer_PlayError(object sender, VideoPlayer.PlayErrorEventArgs e)
        {
        }

        private void videoPlayer1_UpdateStatus(object sender, EventArgs e)
        {
        }
    }
}
