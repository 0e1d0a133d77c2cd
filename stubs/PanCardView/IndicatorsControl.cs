// Stand-in for PanCardView's indicators (see CarouselView.cs): a plain view.
using Xamarin.Forms;

namespace PanCardView.Controls
{
    public class IndicatorsControl : View
    {
    }
}
