// Stand-in for the configuration library Nini: one named section of keys and values.
namespace Nini.Config
{
    public interface IConfig
    {
        string Name { get; }

        string GetString(string key);

        int GetInt(string key);

        bool GetBoolean(string key);

        string[] GetKeys();

        void Set(string key, object value);
    }
}
