/*
 * Adds writing typed settings by string key to the read-only settings.
 */
namespace Shared.Project.Infrastructure.Adapter.Interfaces;

public interface IProjectSettings : IReadOnlyProjectSettings
{
    void SaveSetting<T>(string key, T value);
}
