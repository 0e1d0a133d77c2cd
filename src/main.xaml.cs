/*
 * Shows one fact on a page with a randomly chosen background colour, and for every third index
 * also shows a full-screen ad through a platform service. The constructor calls
 * InitializeComponent first so that mainGrid and txt1 exist before they are used. The tap handler
 * passes the displayed text to a platform share service.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LifeHacks
{
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class main : ContentPage
{
	public main(string text, int index)
	{
		InitializeComponent();
		Random random = new Random();

        // Next(0, 16) returns 0 to 15 inclusive, so each of the sixteen fixed colours has an equal
        // chance, and a new Random per page lets each opening differ.
        switch (random.Next(0, 16))
        {
            case 0:
                mainGrid.BackgroundColor = Color.FromRgb(0x34, 0x98, 0xdb);
                break;
            case 1:
                mainGrid.BackgroundColor = Color.FromRgb(0x34, 0x49, 0x5e);
                break;
            case 2:
                mainGrid.BackgroundColor = Color.FromRgb(0xd3, 0x54, 0x00);

                break;
            case 3:
                mainGrid.BackgroundColor = Color.FromRgb(0x16, 0xa0, 0x85);

                break;
            case 4:
                mainGrid.BackgroundColor = Color.FromRgb(0xe7, 0x4c, 0x3c);

                break;
            case 5:
                mainGrid.BackgroundColor = Color.FromRgb(0x55, 0xef, 0xc4);

                break;
            case 6:
                mainGrid.BackgroundColor = Color.FromRgb(0xff, 0x76, 0x75);

                break;
            case 7:
                mainGrid.BackgroundColor = Color.FromRgb(0xe1, 0x70, 0x55);

                break;
            case 8:
                mainGrid.BackgroundColor = Color.FromRgb(0x00, 0xb8, 0x94);

                break;
            case 9:
                mainGrid.BackgroundColor = Color.FromRgb(0x6c, 0x5c, 0xe7);

                break;
            case 10:
                mainGrid.BackgroundColor = Color.FromRgb(0x81, 0xec, 0xec);

                break;
            case 11:
                mainGrid.BackgroundColor = Color.FromRgb(0xe5, 0x50, 0x39);

                break;
            case 12:
                mainGrid.BackgroundColor = Color.FromRgb(0x38, 0xad, 0xa9);

                break;
            case 13:
                mainGrid.BackgroundColor = Color.FromRgb(0x78, 0xe0, 0x8f);

                break;
            case 14:
                mainGrid.BackgroundColor = Color.FromRgb(0xf6, 0xb9, 0x3b);

                break;
            case 15:
                mainGrid.BackgroundColor = Color.FromRgb(0xfa, 0xd3, 0x90);

                break;
            default:
                mainGrid.BackgroundColor = Color.FromRgb(0x00, 0x94, 0x32);
                break;
        }

        // Indexes 0, 3, 6 and so on show the interstitial, while 1, 2, 4 and 5 do not. The service
        // is looked up through DependencyService on each call, so every platform needs an
        // IAdmobInterstitial implementation registered.
        if (index % 3 == 0)
            DependencyService.Get<IAdmobInterstitial>().Show("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

        // The text is set after the colour and the ad call, and this label is also what the share
        // handler reads.
        txt1.Text = text;

    }

    private void OnTapGestureRecognizerTapped(object sender, EventArgs e)
    {
        // Shares the label's current text under the fixed title "Facts", with an empty third
        // argument.
        DependencyService.Get<IShare>().Show("Facts", txt1.Text, "");
     }

	
}
}
