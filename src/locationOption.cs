/*
 * Bottom sheet page whose Name setter hands each value to bindData, and which can fetch every
 * record under the Persons node of a Firebase Realtime Database and return them as a list of
 * facts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BottomSheet.Core;
using System.Collections.ObjectModel;
using Firebase.Database;
namespace LifeHacks{
    [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class locationOption : BaseBottomSheet
    {
        string name;
        public string Name
        {
            set
            {
                bindData(value);
            }
            get { return name; }
        }
        private ObservableCollection<facts> factsList = new ObservableCollection<facts>();
        public locationOption()
        {
            // InitializeComponent loads the compiled XAML layout and must run before any element
            // it declares is used.
            InitializeComponent();
        }
        public async Task<List<facts>> GetLifeHacks()
        {
            // OnceAsync reads the Persons node a single time with no live subscription,
            // deserializing each child into a facts object.
            var collection = (await new FirebaseClient("https://tips-store.example/").Child("Persons").OnceAsync<facts>());
            // Builds a fresh facts from each snapshot's Object, keeping index, fullText, halfText
            // and publicUrl and dropping the database key.
            var returnModelList = collection.Select(item => new facts
            {
                index = item.Object.index,
                fullText = item.Object.fullText,
                halfText=item.Object.halfText,
                publicUrl = item.Object.publicUrl
            }).ToList();
            return returnModelList;
        }
    }
   
}
