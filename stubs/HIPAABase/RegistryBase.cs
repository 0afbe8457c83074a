// Stand-in for the maker's settings base class (HIPAABase.RegistryBase), which is not available.
namespace HIPAABase
{
    public abstract class RegistryBase
    {
        public abstract object this[string key] { get; set; }
    }
}
