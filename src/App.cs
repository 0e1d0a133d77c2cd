using Xamarin.Forms;

namespace LifeHacks
{
    /// <summary>
    /// The application that a phone's head starts.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
