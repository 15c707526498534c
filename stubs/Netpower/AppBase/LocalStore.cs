// Stand-in for the maker's Netpower framework (no registry serves it): the local key-value store.
using System.IO;
using Newtonsoft.Json.Linq;

namespace Netpower.AppBase
{
    /// <summary>
    /// Keeps its values in one JSON file, written again on every change.
    /// </summary>
    public class LocalStore
    {
        private readonly string _path;
        private readonly JObject _values;

        public LocalStore(string path)
        {
            _path = path;
            _values = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        /// <summary>
        /// The stored value, or null when the key was never set.
        /// </summary>
        public JToken Get(string key)
        {
            lock (_values)
            {
                return _values[key];
            }
        }

        public void Set(string key, object value)
        {
            lock (_values)
            {
                _values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, _values.ToString());
            }
        }
    }

    /// <summary>
    /// Store calls that report failure instead of throwing.
    /// </summary>
    public static class StoreEx
    {
        public static bool TryGet<T>(this LocalStore store, string key, out T value)
        {
            value = default;
            try
            {
                JToken token = store.Get(key);
                if (token == null)
                {
                    return false;
                }
                value = token.ToObject<T>();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TrySet<T>(this LocalStore store, string key, T value)
        {
            try
            {
                store.Set(key, value);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
