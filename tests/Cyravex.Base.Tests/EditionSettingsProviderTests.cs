/*
 * Checks that a rejected write to an edition setting leaves the stored value unchanged. A mocked
 * settings object is backed by an in-memory list and installed through a mocked service locator
 * before the provider is created.
 */
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Settings;
using Cyravex.ServiceLocation;
using Moq;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>
/// Edition settings stored as "key:value" strings in the application settings, read and written through
/// EditionSettingsProvider (found through the service locator, as the editions service creates it).
/// </summary>
[Collection("ServiceLocator")]
public class EditionSettingsProviderTests
{
    private readonly List<string> _editionSettings = ["Region:EU"];
    private readonly EditionSettingsProvider _provider;

    public EditionSettingsProviderTests()
    {
        var appSettings = new Mock<IAppSettings>();
        appSettings.Setup(s => s.EditionSettings).Returns(_editionSettings);
        // Add and Remove change the same list that EditionSettings returns, so a write shows up in
        // the next read.
        appSettings.Setup(s => s.AddEditionSetting(It.IsAny<string>())).Callback<string>(_editionSettings.Add);
        appSettings.Setup(s => s.RemoveEditionSetting(It.IsAny<string>())).Callback<string>(v => _editionSettings.Remove(v));
        var locator = new Mock<IServiceLocator>();
        locator.Setup(l => l.GetInstance<IAppSettings>()).Returns(appSettings.Object);
        ServiceLocator.SetLocatorProvider(() => locator.Object);
        _provider = new EditionSettingsProvider();
    }

    [Theory]
    [InlineData("EU:West")]
    [InlineData(null)]
    public void AValueThatCannotBeStoredKeepsTheStoredOne(string value)
    {
        // Both a value holding the ':' separator and null must throw; "EU" from the "Region:EU"
        // entry must then remain.
        Assert.ThrowsAny<Exception>(() => _provider.SetProperty("Region", value));

        Assert.Equal("EU", _provider.GetProperty("Region"));
    }
}
