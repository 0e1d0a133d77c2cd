// Stand-in for FirebaseDatabase.net's ChildQuery (see FirebaseClient.cs): reads the node once.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Firebase.Database.Query
{
    public class ChildQuery
    {
        static readonly HttpClient http = new HttpClient();
        readonly FirebaseClient client;
        readonly string path;

        internal ChildQuery(FirebaseClient client, string path)
        {
            this.client = client;
            this.path = path;
        }

        /// <summary>
        /// Gets every child of the node in one request; a node that does not exist (no file
        /// on the stand-in server) has none.
        /// </summary>
        public async Task<IReadOnlyCollection<FirebaseObject<T>>> OnceAsync<T>()
        {
            var response = await http.GetAsync(client.BuildUrl(path));
            if (response.StatusCode == HttpStatusCode.NotFound)
                return new List<FirebaseObject<T>>();
            response.EnsureSuccessStatusCode();
            var node = JToken.Parse(await response.Content.ReadAsStringAsync()) as JObject;
            if (node == null)
                return new List<FirebaseObject<T>>();
            return node.Properties().Select(p => new FirebaseObject<T>(p.Name, p.Value.ToObject<T>())).ToList();
        }
    }
}
