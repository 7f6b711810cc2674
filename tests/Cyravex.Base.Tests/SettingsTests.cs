/*
 * Checks that settings classes bound to CustomSettingsProvider are written to a user.config file
 * and read back from it, with each test working in its own temporary folder. The constructor names
 * a "SelectionTool" folder inside a fresh temporary directory and installs a locator that hands
 * out only that path, through IAppDataPathHelper. Dispose removes the whole temporary directory
 * again. Every test saves through ApplicationSettingsBase.Save and reads through a new instance,
 * so the values it checks come from the file rather than from the instance that set them.
 */
using System.Configuration;
using Cyravex.Base.Windows.Settings;
using Cyravex.ServiceLocation;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>
/// Settings classes stored through CustomSettingsProvider, as the application's Properties.Settings are; the provider
/// asks the service locator (global: tests that set it share this collection) for the folder of user.config.
/// </summary>
[Collection("ServiceLocator")]
public class SettingsTests : IDisposable
{
    /// <summary>
    /// Only the temporary parent exists at this point; the "SelectionTool" folder itself is created
    /// by a save or, in the corrupt-file test, by the test itself.
    /// </summary>
    private readonly string _folder = Path.Combine(Directory.CreateTempSubdirectory("settings").FullName, "SelectionTool");

    public SettingsTests()
    {
        // xUnit builds a new class instance for each test, so each test installs a locator that
        // points at its own folder.
        var locator = new Locator(new AppDataFolder(_folder));
        ServiceLocator.SetLocatorProvider(() => locator);
    }

    /// <summary>
    /// Removes the temporary directory made at construction, together with the SelectionTool folder
    /// and everything under it.
    /// </summary>
    public void Dispose() => Directory.Delete(Path.GetDirectoryName(_folder), true);

    [Fact]
    public void SettingsOfTwoClassesAreSavedAndReadBack()
    {
        // Two settings classes save one after the other into the same folder, so the asserts below
        // show that the second save keeps the first class's value.
        var appSettings = new AppSettings { Language = "de-DE" };
        appSettings.Save();
        var userSettings = new UserSettings { LastView = "ProjectView" };
        userSettings.Save();

        Assert.True(File.Exists(Path.Combine(_folder, "user.config")));
        // New instances hold no values in memory, so "de-DE" and "ProjectView" can only come from
        // the saved file.
        Assert.Equal("de-DE", new AppSettings().Language);
        Assert.Equal("ProjectView", new UserSettings().LastView);
    }

    [Fact]
    public void ACorruptUserConfigIsBackedUpAndStartsEmpty()
    {
        Directory.CreateDirectory(_folder);
        // The XML is unclosed, so the file cannot be parsed as a configuration.
        File.WriteAllText(Path.Combine(_folder, "user.config"), "<configuration><userSettings>");

        // Reading the broken file gives the DefaultSettingValue "en-US" instead of an exception.
        Assert.Equal("en-US", new AppSettings().Language);

        // Exactly one file matches "*.user.config.bak", and it keeps the broken text unchanged.
        var backup = Assert.Single(Directory.GetFiles(_folder, "*.user.config.bak"));
        Assert.Equal("<configuration><userSettings>", File.ReadAllText(backup));
    }

    [Fact]
    public void ANullXmlSettingDoesNotStopTheSave()
    {
        // Names is null under XML serialization; the save must still write Language, which is
        // checked by reading it back.
        new ListSettings { Names = null, Language = "de-DE" }.Save();

        Assert.Equal("de-DE", new ListSettings().Language);
    }

    [SettingsProvider(typeof(CustomSettingsProvider))]
    private sealed class AppSettings : ApplicationSettingsBase
    {
        [UserScopedSetting, DefaultSettingValue("en-US")]
        public string Language { get => (string)this[nameof(Language)]; set => this[nameof(Language)] = value; }
    }

    [SettingsProvider(typeof(CustomSettingsProvider))]
    private sealed class UserSettings : ApplicationSettingsBase
    {
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastView { get => (string)this[nameof(LastView)]; set => this[nameof(LastView)] = value; }
    }

    [SettingsProvider(typeof(CustomSettingsProvider))]
    private sealed class ListSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// The default is an empty List&lt;string&gt; in its XmlSerializer form.
        /// </summary>
        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.Xml), DefaultSettingValue("<ArrayOfString />")]
        public List<string> Names { get => (List<string>)this[nameof(Names)]; set => this[nameof(Names)] = value; }

        [UserScopedSetting, DefaultSettingValue("en-US")]
        public string Language { get => (string)this[nameof(Language)]; set => this[nameof(Language)] = value; }
    }

    private sealed class AppDataFolder(string path) : IAppDataPathHelper
    {
        public string AppDataPath => path;
        public string ApplicationName => "SelectionTool";
    }

    /// <summary>The host's locator, holding the one service the provider asks for.</summary>
    private sealed class Locator(IAppDataPathHelper appDataPathHelper) : IServiceLocator
    {
        /// <summary>
        /// Only IAppDataPathHelper resolves; any other type gives null, and every GetInstance
        /// overload below routes here and ignores its key.
        /// </summary>
        public object GetService(Type serviceType) => serviceType == typeof(IAppDataPathHelper) ? appDataPathHelper : null;
        public object GetInstance(Type serviceType) => GetService(serviceType);
        public object GetInstance(Type serviceType, string key) => GetService(serviceType);
        public TService GetInstance<TService>() => (TService)GetService(typeof(TService));
        public TService GetInstance<TService>(string key) => GetInstance<TService>();
        public TService TryGetInstance<TService>() => GetInstance<TService>();
        public TService TryGetInstance<TService>(string key) => GetInstance<TService>();
        /// <summary>
        /// Always yields a single element, which is null for unregistered types.
        /// </summary>
        public IEnumerable<object> GetAllInstances(Type serviceType) => [GetService(serviceType)];
        public IEnumerable<TService> GetAllInstances<TService>() => [GetInstance<TService>()];
    }
}
