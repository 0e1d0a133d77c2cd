/*
 * Holds one flag, IsOpenCustom, and raises PropertyChanged with its name on every set, even when
 * the value is unchanged, so a bound view follows it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace LifeHacks
{
    /// <summary>
    /// The bottom sheet's binding context: whether the sheet is open.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        bool isOpenCustom;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsOpenCustom
        {
            get { return isOpenCustom; }
            set
            {
                isOpenCustom = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling setter's name, here IsOpenCustom; with no
        /// subscribers the ?. skips the call.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
