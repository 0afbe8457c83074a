// Stand-in for the maker's settings interface (HIPAAUtilities.IRegistryCollection), which is not
// available: what the file creators read from the settings.
namespace HIPAAUtilities
{
    public interface IRegistryCollection
    {
        string RegistryValue(string key);
        object this[string key] { get; }
        bool IsNullOrEmpty(string key);
    }
}
