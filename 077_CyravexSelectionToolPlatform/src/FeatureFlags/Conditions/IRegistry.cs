// Missing from the first commit: read access to the Windows registry that the registry feature condition uses (RegistryWrapper implements it).
namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions;

public interface IRegistry
{
    object GetKeyValue(string key, string value);
}
