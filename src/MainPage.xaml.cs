/*
 * Builds the home screen. The constructor checks connectivity, then on the main thread loads a
 * video carousel, a promotional message and a rating prompt from three Firebase nodes, and shows
 * the spinner until the carousel arrives. Each Get method opens its own client, reads a node once,
 * copies fields into new objects and filters where needed; the constructor uses only the first
 * message and the first rating. Tap handlers stop the inline player before opening a modal video
 * page or a bottom sheet whose Name picks a category. appLink1 links the message load to
 * Button_Clicked.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Firebase.Database;
using Firebase.Database.Query;
using Plugin.Connectivity;
using System.ComponentModel;
using Xamarin.Essentials;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using BottomSheet.Core;
using Xam.Forms.VideoPlayer;
using PanCardView;

namespace LifeHacks
{
	[DesignTimeVisible(false)]
	public partial class MainPage : ContentPage
	{
        /// <summary>
        /// Binding context for the bottom sheet btm, created once in the constructor.
        /// </summary>
        MainViewModel vm;
        /// <summary>
        /// Download link from the first visible server message; it stays empty until that load
        /// succeeds, and Button_Clicked opens it.
        /// </summary>
        string appLink1 = "";
       
        public MainPage()
        {
            InitializeComponent();
            vm = new MainViewModel();
            btm.BindingContext = vm;
            videoPlayer1.IsVisible = true;
            // Exceptions thrown inside the queued lambda don't reach this catch. It covers only
            // the connectivity check and the queuing itself; the lambda has its own.
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The loads and UI updates are queued on the main thread, so the constructor
                    // returns before any data arrives.
                    Device.BeginInvokeOnMainThread(async () => 
                    {
                      try
                      {
                        pbar1.IsRunning = true;
                        pbar1.IsVisible = true;
                        // The carousel loads first and the spinner is hidden right after, so the
                        // message and rating loads below run without it.
                        castList.ItemsSource = await GetLifeHacksVideos();
                        castList.Children.Add(new PanCardView.Controls.IndicatorsControl());
                        pbar1.IsRunning = false;
                        pbar1.IsVisible = false;
                        // FirstOrDefault takes the first visible message in the order the client
                        // returns; an empty list gives null and leaves pan1 hidden or shown as the
                        // XAML set it.
                        var message = (await GetServerMessage()).FirstOrDefault();
                        if (message != null)
                        {
                            msg.Text = message.message;
                            name.Text = message.appName;
                            appLink1 = message.downloadLink;
                            // Video or image, never both: a null or empty videoUrl hides the
                            // inline player and shows imageUrl; otherwise the player stays visible
                            // from the constructor and gets the new source.
                            if (string.IsNullOrEmpty(message.videoUrl))
                            {
                                videoPlayer1.IsVisible = false;
                                img1.Source = message.imageUrl;
                                img1.IsVisible = true;
                            }
                            else
                                videoPlayer1.Source = new UriVideoSource { Uri = message.videoUrl };
                            pan1.IsVisible = true;
                        }
                        // If the message fetch throws, this rating fetch never runs, because both
                        // share the catch below.
                        var ratingMessage = (await GetRatingMessage()).FirstOrDefault();
                        if (ratingMessage != null)
                        {
                            txt9.Text = ratingMessage.message;
                            pan2.IsVisible = true;
                        }
                      }
                      catch (Exception)
                      {
                        // A failed fetch collapses the carousel only if it never loaded.
                        if (castList.ItemsSource == null)
                            castList.HeightRequest = 0;
                        pbar1.IsRunning = false;
                        pbar1.IsVisible = false;
                      }
                    });
                }
                else
                {
                    // Offline, the carousel is collapsed and the alert is shown without awaiting
                    // it, so construction carries on.
                    castList.HeightRequest = 0;
                    DisplayAlert("Alert", "No internet connectivity", "Ok");
                }
            }
            catch (Exception)
            {
                castList.HeightRequest = 0;
                Device.BeginInvokeOnMainThread(()=> 
                {
                    pbar1.IsRunning = false;
                    pbar1.IsVisible = false;
                });
            }
            // Registered online or offline; whoever sends "done" hides the spinner, and
            // OnDisappearing removes the subscription.
            MessagingCenter.Subscribe<Object, String>(this, "done", async (sender1, msg) =>
            {
                pbar1.IsVisible = false;
                pbar1.IsRunning = false;
            });
        }
        


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<object, string>(this, "done");
        }
        /// <summary>
        /// OnSizeAllocated can fire on every layout pass; the IsInitiated check skips Init once btm
        /// reports it is set up. Height is passed before width.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if(!btm.IsInitiated)
            btm.Init(height, width);
        }

        /// <summary>
        /// Reads every child of lifeHacksVideos once, with no live updates, and copies imageUrl,
        /// title and videoUrl into new objects in the order returned.
        /// </summary>
        public async Task<List<lifeHacksVideos>> GetLifeHacksVideos()
        {
            var firebase = new FirebaseClient("https://your-project-id.firebaseio.com/");
            var items = (await firebase.Child("lifeHacksVideos").OnceAsync<lifeHacksVideos>())
                                   .Select(item => new lifeHacksVideos
                                   {
                                       imageUrl = item.Object.imageUrl,
                                       title = item.Object.title,
                                       videoUrl = item.Object.videoUrl

                                   }).ToList();
            return items;

        }
        /// <summary>
        /// Keeps only entries whose appName is exactly "life hacks"; any other spelling or case
        /// drops the entry.
        /// </summary>
        public async Task<List<rating>> GetRatingMessage()
        {
            var firebase = new FirebaseClient("https://your-project-id.firebaseio.com/");
            var items = (await firebase.Child("rating").OnceAsync<rating>())
                                   .Select(item => new rating
                                   {
                                       message = item.Object.message,
                                       appName = item.Object.appName

                                   }).Where(i => i.appName == "life hacks").ToList();
            return items;

        }
        /// <summary>
        /// Six fields are copied, and only entries whose isvisible string equals "true" are kept;
        /// any other value or null drops the entry.
        /// </summary>
        public async Task<List<serverMessage2>> GetServerMessage()
        {
            var firebase = new FirebaseClient("https://your-project-id.firebaseio.com/");
            var items = (await firebase.Child("serverMessage2").OnceAsync<serverMessage2>())
                                   .Select(item => new serverMessage2
                                   {
                                       imageUrl = item.Object.imageUrl,
                                       message = item.Object.message,
                                       appName = item.Object.appName,
                                       isvisible=item.Object.isvisible,
                                       videoUrl = item.Object.videoUrl,
                                       downloadLink = item.Object.downloadLink

                                   }).Where(i => i.isvisible == "true").ToList();
            return items;

        }
        private async void OnTapGestureRecognizerTapped1(object sender, EventArgs e)
        {   
            // The tapped Image's BindingContext is the carousel item it shows; its videoUrl and
            // title go to the modal page.
            lifeHacksVideos i = (sender as Image).BindingContext as lifeHacksVideos;
            // The inline player is stopped and hidden before the modal page opens, so two videos
            // don't play at once.
            videoPlayer1.Stop();
            videoPlayer1.IsVisible = false;
            await Navigation.PushModalAsync(new videoPlayer(i.videoUrl,i.title));
        }
        private  void OnTapGestureRecognizerTapped2(object sender, EventArgs e)
        {
            videoPlayer1.Stop();
            videoPlayer1.IsVisible = false;
            // The image's file name picks the category: tapping the image from lh3.png sets Name
            // to "health" and opens the sheet. Any unlisted file leaves the sheet closed.
            var source = (sender as Image).Source as FileImageSource;
            switch (source.File)
            {
                case "lh1.png":
                    btm.Name = "tech";
                    btm.IsOpen = true;
                    break;
                case "lh2.png":
                    btm.Name = "food";
                    btm.IsOpen = true;
                    break;
                case "lh3.png":
                    btm.Name = "health";
                    btm.IsOpen = true;
                    break;
                case "lh4.png":
                    btm.Name = "home";
                    btm.IsOpen = true;
                    break;
                case "lh5.png":
                    btm.Name = "money";
                    btm.IsOpen = true;
                    break;
                case "lh6.png":
                    btm.Name = "travel";
                    btm.IsOpen = true;
                    break;
                case "lh7.png":
                    // Only the "random" category needs connectivity; the other six open offline.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        btm.Name = "random";
                        btm.IsOpen = true;
                    }
                    else
                    {
                        DisplayAlert("Alert", "No internet connectivity", "Ok");
                    }
                    break;

            }

        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Opens the link from the first visible server message; it is empty if that message
            // never loaded.
            Launcher.OpenAsync(new Uri(appLink1));
        }
        private void OnTapGestureRecognizerTapped3(object sender, EventArgs e)
        {
            // Closing the message panel stops the inline player but leaves its visibility
            // unchanged.
            pan1.IsVisible = false;
            videoPlayer1.Stop();

        }

        private void Button_Clicked5(object sender, EventArgs e)
        {
            // The platform share service is resolved through DependencyService and gets a title,
            // the share text and an empty third argument.
            DependencyService.Get<IShare>().Show("Life Hacks","Hi This app is really awesome contains lot of Life hacks to make your life easy.I hope you will enjoy https://play.google.com/store/apps/details?id=com.example.lifehacks","");
        }

        private void Button_Clicked4(object sender, EventArgs e)
        {
            // The same store page is also opened by OnTapGestureRecognizer1.
            Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.lifehacks"));
        }

        private void Button_Clicked6(object sender, EventArgs e)
        {
            // Opens the developer's page on the store.
            Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/developer?id=Example+Games"));
        }

        private void Button_Clicked7(object sender, EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://apps.example/life-hacks"));
        }

        private void OnTapGestureRecognizer1(object sender, EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.lifehacks"));
        }

        private void OnTapGestureRecognizerf(object sender, EventArgs e)
        {
            // Dismisses the rating panel that the constructor shows when a rating message exists.
            pan2.IsVisible = false;
        }
    }
}
