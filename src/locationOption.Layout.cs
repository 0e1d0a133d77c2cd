/*
 * Builds a rounded bottom sheet in code with a header, a search bar, a facts list and a bottom
 * banner, set as the sheet's ViewProperty. Typing filters factsList into the list, selecting a
 * fact opens a modal main page with its fullText and index, and the close image shuts the sheet.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using BottomSheet.Core;
using Firebase.Database;
using Firebase.Database.Query;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace LifeHacks
{
    public partial class locationOption : BaseBottomSheet
    {
        private Grid mainGrid;
        private Label headerLabel;
        private SearchBar searchBar;
        private ListView factsListView;

        private async void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                // A cleared selection yields null here, and the resulting exception is swallowed
                // by the empty catch.
                facts data = e.SelectedItem as facts;
                await Navigation.PushModalAsync(new main(data.fullText, data.index));
            }
            catch (Exception)
            {
            }
        }

        private void Handle_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                factsListView.BeginRefresh();

                // Blank text restores the whole list; otherwise halfText is matched
                // case-insensitively, so "SLEEP" matches "better sleep".
                if (string.IsNullOrWhiteSpace(e.NewTextValue))
                    factsListView.ItemsSource = factsList;
                else
                    factsListView.ItemsSource = factsList.Where(i => i.halfText.ToLower().Contains(e.NewTextValue.ToLower()));

                factsListView.EndRefresh();
            }
            catch (Exception)
            {
            }
        }

        public void ShuffleMe<T>(ObservableCollection<T> list)
        {
            Random random = new Random();

            // Fisher–Yates: each index from the end swaps with a random index from 0 through
            // itself; lists of zero or one item stay unchanged.
            for (var i = list.Count - 1; i > 0; i--)
            {
                var rnd = random.Next(i + 1);
                var value = list[rnd];
                list[rnd] = list[i];
                list[i] = value;
            }
        }

        void OnCloseTapped(object sender, EventArgs e)
        {
            this.IsOpen = false;
        }

        /// <summary>
        /// Rows split star space 0.2:0.2:1, giving header and search small rows and the list the
        /// rest, while the banner row sizes to its content.
        /// </summary>
        private void InitializeComponent()
        {
            mainGrid = new Grid
            {
                HeightRequest = 500,
                BackgroundColor = Color.White
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.2, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.2, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var sheetFrame = new PancakeView
            {
                CornerRadius = new CornerRadius(26, 26, 0, 0)
            };
            var sheetContent = new ContentView();

            var bannerHolder = new StackLayout
            {
                WidthRequest = 320,
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(bannerHolder, 3);
            bannerHolder.Children.Add(new AdmobBannerView
            {
                WidthRequest = 320,
                HeightRequest = 50
            });
            mainGrid.Children.Add(bannerHolder);

            headerLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 24,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = Device.RuntimePlatform == Device.Android ? "Caviar_Dreams_Bold.ttf#Caviar Dreams" : null
            };
            Grid.SetRow(headerLabel, 0);
            mainGrid.Children.Add(headerLabel);

            var closeImage = new Image
            {
                Source = "cl1.png",
                Aspect = Aspect.Fill,
                Margin = new Thickness(0, 3, 3, 0),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 30,
                WidthRequest = 30
            };
            Grid.SetRow(closeImage, 0);
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnCloseTapped;
            closeImage.GestureRecognizers.Add(closeTap);
            mainGrid.Children.Add(closeImage);

            var searchFrame = new PancakeView
            {
                CornerRadius = new CornerRadius(15, 15, 15, 15),
                BackgroundColor = Color.FromRgb(85, 239, 196),
                Margin = new Thickness(10, 5, 10, 5)
            };
            Grid.SetRow(searchFrame, 1);
            searchBar = new SearchBar
            {
                PlaceholderColor = Color.DarkGray,
                TextColor = Color.Black,
                Placeholder = "Search",
                HeightRequest = 60
            };
            searchBar.TextChanged += Handle_TextChanged;
            searchFrame.Content = searchBar;
            mainGrid.Children.Add(searchFrame);

            factsListView = new ListView
            {
                Margin = new Thickness(4, 0, 4, 0),
                HasUnevenRows = true
            };
            Grid.SetRow(factsListView, 2);
            factsListView.ItemSelected += Handle_ItemSelected;

            factsListView.ItemTemplate = CreateFactsTemplate();
            mainGrid.Children.Add(factsListView);

            sheetFrame.Content = mainGrid;
            sheetContent.Content = sheetFrame;
            SetValue(ViewProperty, sheetContent);
        }
    }
}
