// Stand-in for FirebaseDatabase.net's FirebaseObject (see FirebaseClient.cs): one child of a node.
namespace Firebase.Database
{
    public class FirebaseObject<T>
    {
        public FirebaseObject(string key, T obj)
        {
            Key = key;
            Object = obj;
        }

        public string Key { get; }

        public T Object { get; }
    }
}
