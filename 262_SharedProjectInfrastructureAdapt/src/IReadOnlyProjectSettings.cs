/*
 * Reads typed project settings by string key and raises an event on change.
 */
using System;

namespace Shared.Project.Infrastructure.Adapter.Interfaces;

public interface IReadOnlyProjectSettings
{
    T ReadSetting<T>(string key);

    event EventHandler<string> ProjectSettingChanged;
}
