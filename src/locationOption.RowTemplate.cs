/*
 * Builds the row template for a list of facts. Each row is a 60-unit-high grid with a narrow left
 * column for the fact's number and a wider right column for a bold teaser. The labels bind by
 * property name to index and halfText. On Android both labels use a bundled Caviar Dreams font,
 * and other platforms keep their default font.
 */
using BottomSheet.Core;
using Xamarin.Forms;

namespace LifeHacks
{
    public partial class locationOption : BaseBottomSheet
    {
        /// <summary>
        /// The lambda runs once for each cell created, so every row gets its own grid and labels
        /// instead of shared views.
        /// </summary>
        private static DataTemplate CreateFactsTemplate()
        {
            return new DataTemplate(() =>
            {
                var rowGrid = new Grid
                {
                    Margin = new Thickness(5),
                    HeightRequest = 60
                };
                // Star widths split the row 0.2 to 1, because the second column defaults to one
                // star. On a 300-unit row the index column gets about 50 and the text column about
                // 250.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition());

                var indexGrid = new Grid();
                Grid.SetColumn(indexGrid, 0);

                var indexLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = Color.Black,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.Center,
                    FontFamily = Device.RuntimePlatform == Device.Android ? "Caviar_Dreams_Bold.ttf#Caviar Dreams" : null
                };
                indexLabel.SetBinding(Label.TextProperty, "index");
                indexGrid.Children.Add(indexLabel);
                rowGrid.Children.Add(indexGrid);

                var textGrid = new Grid();
                Grid.SetColumn(textGrid, 1);

                var teaserLabel = new Label
                {
                    MaxLines = 2,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.Black,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 20,
                    HorizontalOptions = LayoutOptions.Start,
                    FontFamily = Device.RuntimePlatform == Device.Android ? "Caviar_Dreams_Bold.ttf#Caviar Dreams" : null
                };
                // Binds the shortened text, not fullText, and anything longer than two lines is
                // cut with an ellipsis at the end.
                teaserLabel.SetBinding(Label.TextProperty, "halfText");
                textGrid.Children.Add(teaserLabel);
                rowGrid.Children.Add(textGrid);

                return new ViewCell { View = rowGrid };
            });
        }
    }

    /// <summary>
    /// Item type for the list: only index and halfText are read by the row bindings.
    /// </summary>
    public class facts
    {
        public int index { get; set; }
        public string fullText { get; set; }

        public string halfText { get; set; }
        public string publicUrl { get; set; }

    }
}
