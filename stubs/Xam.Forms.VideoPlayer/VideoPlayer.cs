// Stand-in for the Xam.Forms.VideoPlayer package, which NuGet here does not serve. The player is a
// device: no media is decoded. Setting a source starts it (Playing) and Stop() stops it (NotReady).
using System;
using Xamarin.Forms;

namespace Xam.Forms.VideoPlayer
{
    public enum VideoStatus
    {
        NotReady,
        Playing
    }

    public class UriVideoSource
    {
        public string Uri { get; set; }
    }

    public class VideoPlayer : View
    {
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(VideoStatus), typeof(VideoPlayer), VideoStatus.NotReady);

        UriVideoSource source;

        public event EventHandler PlayCompletion;

        public event EventHandler<PlayErrorEventArgs> PlayError;

        public UriVideoSource Source
        {
            get { return source; }
            set
            {
                source = value;
                Status = value == null ? VideoStatus.NotReady : VideoStatus.Playing;
            }
        }

        public VideoStatus Status
        {
            get { return (VideoStatus)GetValue(StatusProperty); }
            private set { SetValue(StatusProperty, value); }
        }

        public bool TransportControlsShown { get; private set; }

        public void ShowTransportControls()
        {
            TransportControlsShown = true;
        }

        public void Stop()
        {
            Status = VideoStatus.NotReady;
        }

        public class PlayErrorEventArgs : EventArgs
        {
        }
    }
}
