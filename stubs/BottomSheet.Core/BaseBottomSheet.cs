// Stand-in for the BottomSheetXF package (BottomSheet.Core), which NuGet here does not serve: only
// the members the app calls. The sheet shows its View while open and is hidden while closed, so that
// it does not cover the page.
using Xamarin.Forms;

namespace BottomSheet.Core
{
    public enum ContentPosition
    {
        Top,
        Bottom
    }

    public enum Movement
    {
        TopDown,
        BottomUp
    }

    public class BaseBottomSheet : ContentView
    {
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(BaseBottomSheet), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((BaseBottomSheet)b).IsVisible = (bool)n);

        public static readonly BindableProperty ViewProperty = BindableProperty.Create(nameof(View), typeof(View), typeof(BaseBottomSheet), null, propertyChanged: (b, o, n) => ((BaseBottomSheet)b).Content = (View)n);

        public BaseBottomSheet()
        {
            IsVisible = false;
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public View View
        {
            get { return (View)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        public ContentPosition ContentPosition { get; set; }

        public Movement Movement { get; set; }

        public bool IsInitiated { get; private set; }

        /// <summary>
        /// Fits the sheet to the page's size, once the page has one.
        /// </summary>
        public void Init(double height, double width)
        {
            HeightRequest = height;
            WidthRequest = width;
            IsInitiated = true;
        }
    }
}
