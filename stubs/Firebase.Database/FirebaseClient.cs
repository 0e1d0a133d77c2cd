// Stand-in for the FirebaseDatabase.net package, which NuGet here does not serve: only the members the
// app calls. It reads a node through the Realtime Database's REST API. When the setting
// FIREBASE_DATABASE_EMULATOR_HOST (host:port) is set, the request goes to that server on this machine
// instead, naming the database with ?ns=, as Firebase's own emulator takes it.
using System;
using Firebase.Database.Query;

namespace Firebase.Database
{
    public class FirebaseClient
    {
        public FirebaseClient(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        internal string BaseUrl { get; }

        public ChildQuery Child(string resourceName)
        {
            return new ChildQuery(this, resourceName);
        }

        internal Uri BuildUrl(string path)
        {
            var emulator = Environment.GetEnvironmentVariable("FIREBASE_DATABASE_EMULATOR_HOST");
            if (string.IsNullOrEmpty(emulator))
                return new Uri(new Uri(BaseUrl), path + ".json");
            var database = new Uri(BaseUrl).Host.Split('.')[0];
            return new Uri("http://" + emulator + "/" + path + ".json?ns=" + Uri.EscapeDataString(database));
        }
    }
}
