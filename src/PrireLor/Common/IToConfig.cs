using LitJson;

namespace PrireLor.Common
{
    /// <summary>
    /// A config class filled from its JSON.
    /// </summary>
    public interface IToConfig
    {
        void ToConfig(JsonData data);
    }
}
