// The project's own settings (DRIVE-CLiQ editor selection, drive overview toolbar), kept in the session storage under the project's id.
using System;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Project.Infrastructure.Adapter
{
    /// <summary>
    /// Settings are addressed by the project's id together with the key, so the same key in two
    /// projects holds two values.
    /// </summary>
    public sealed class ProjectSettings : IProjectSettings
    {
        private readonly IPersistentStorage _storage;
        private readonly IReadOnlyGroup _project;

        public ProjectSettings(IPersistentStorage storage, IReadOnlyGroup project)
        {
            _storage = storage;
            _project = project;
        }

        public event EventHandler<string> ProjectSettingChanged;

        public T ReadSetting<T>(string key)
        {
            // A missing key yields `default(T)`: 0 for an int, null for a reference type.
            return _storage.TryGetValue(_project.Id, key, out T value) ? value : default;
        }

        public void SaveSetting<T>(string key, T value)
        {
            // Each save is written as a one-change batch.
            _storage.MakeBatchChanges(new[] { PersistentStorageChange.SetValue(_project.Id, key, value) });
            // The event fires after the write, so handlers that read the key see the new value. It
            // fires even when the value is unchanged.
            ProjectSettingChanged?.Invoke(this, key);
        }
    }
}
