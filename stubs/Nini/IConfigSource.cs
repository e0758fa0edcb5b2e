// Stand-in for the configuration library Nini: a store of configuration sections.
namespace Nini.Config
{
    public interface IConfigSource
    {
        ConfigCollection Configs { get; }

        bool AutoSave { get; set; }

        void Save();
    }
}
