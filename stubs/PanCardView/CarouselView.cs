// Stand-in for the PanCardView package (CardsView), which NuGet here does not serve: only the members
// the app calls. CarouselView builds one view per item of ItemsSource from ItemTemplate.
using System.Collections;
using Xamarin.Forms;

namespace PanCardView
{
    public class CarouselView : AbsoluteLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselView), null, propertyChanged: OnItemsChanged);

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselView), null, propertyChanged: OnItemsChanged);

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <summary>
        /// Builds a view for every item at once after clearing all children; PanCardView's
        /// CardsView creates views only for the current card and its neighbours.
        /// </summary>
        static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselView)bindable;
            carousel.Children.Clear();
            if (carousel.ItemsSource == null || carousel.ItemTemplate == null)
                return;
            foreach (var item in carousel.ItemsSource)
            {
                var view = (View)carousel.ItemTemplate.CreateContent();
                view.BindingContext = item;
                carousel.Children.Add(view);
            }
        }
    }
}
