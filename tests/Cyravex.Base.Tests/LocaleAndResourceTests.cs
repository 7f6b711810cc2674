/*
 * Joins a real TextAppComponent to a hand-written locale component and a dictionary text service,
 * and runs ImageResourceService on a temporary data folder. xUnit builds a new instance for each
 * test and disposes it afterwards, so every test gets a fresh folder, a locale set to de-DE and a
 * text component that the test may dispose early. WriteImage puts small files into folders whose
 * names end in a dot, and Read copies a returned stream into bytes for comparison. The locale
 * component raises CultureChanged on every set, which is how the text component learns of a
 * culture switch.
 */
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Business.Configuration;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>
/// The text component as the bootstrapper joins it (locale component + locale text service) and the image resource
/// service on a data folder that the test fills.
/// </summary>
public class LocaleAndResourceTests : IDisposable
{
    /// <summary>
    /// A new subdirectory of the system temp folder, deleted with its contents in Dispose.
    /// </summary>
    private readonly string _data = Directory.CreateTempSubdirectory("imageresource").FullName;
    /// <summary>
    /// The culture is set before any listener exists, so the text component starts from de-DE
    /// without any change event.
    /// </summary>
    private readonly LocaleComponent _locale = new() { CurrentCulture = new CultureInfo("de-DE") };
    private readonly TextAppComponent _texts;

    public LocaleAndResourceTests()
    {
        // Keys are the text id and the two-letter language; FileStatus_Locked has a German text
        // only.
        _texts = new TextAppComponent(_locale, new Texts
        {
            [("Portal.Start", "de")] = "Neues Projekt",
            [("Portal.Start", "en")] = "New project",
            [("FileStatus_Locked", "de")] = "Gesperrt",
        });
    }

    public void Dispose()
    {
        // Also runs after a test has already disposed the component itself, so a second Dispose
        // must not throw.
        _texts.Dispose();
        Directory.Delete(_data, true);
    }

    private byte[] WriteImage(string folder, string fileName)
    {
        // The last byte is the length of the file name, so files with names of different length
        // get different contents, and a read from the wrong file does not match.
        var bytes = new byte[] { 0x89, 0x50, 0x4E, 0x47, (byte)fileName.Length };
        Directory.CreateDirectory(Path.Combine(_data, folder));
        File.WriteAllBytes(Path.Combine(_data, folder, fileName), bytes);
        return bytes;
    }

    private static byte[] Read(Stream stream)
    {
        using var memory = new MemoryStream();
        stream.CopyTo(memory);
        return memory.ToArray();
    }

    [Fact]
    public void AnswersATextAndAnImageById()
    {
        Assert.Equal("Neues Projekt", _texts.GetText("Portal.Start"));
        // An enum value used as the id answers the text stored under FileStatus_Locked, in German.
        Assert.Equal("Gesperrt", _texts.GetText(Cyravex.Base.ValueObjects.FileStatus.Locked));

        // Article images are read from the ArticleGraphics. folder under the data folder, with the
        // order number plus extension as the file name.
        var image = WriteImage("ArticleGraphics.", "6ES7511-1AK02-0AB0.png");
        using var stream = new ImageResourceService(new DataConfiguration(_data)).GetArticleImage("6ES7511-1AK02-0AB0.png");

        Assert.Equal(image, Read(stream));
    }

    [Fact]
    public void TextsFollowTheCultureUntilDisposed()
    {
        var changes = new List<CultureInfo>();
        // Each TextChanged carries the new culture, and the list records them in order.
        _texts.TextChanged += changes.Add;

        // Switching to en-US raises one change, and English texts are returned from then on.
        _locale.CurrentCulture = new CultureInfo("en-US");
        Assert.Equal("New project", _texts.GetText("Portal.Start"));

        _texts.Dispose();
        _locale.CurrentCulture = new CultureInfo("de-DE");
        // After Dispose, the switch back to de-DE raises no TextChanged, so the list holds only
        // en-US.
        Assert.Equal(new[] { new CultureInfo("en-US") }, changes);
    }

    [Fact]
    public void EachImageKindIsReadFromItsOwnFolder()
    {
        var net = WriteImage("NetGraphics.", "ring.png");
        var potential = WriteImage("PotentialDistribution.", "p1.png");
        var service = new ImageResourceService(new DataConfiguration(_data));

        using (var stream = service.GetNetImage("ring.png")) Assert.Equal(net, Read(stream));
        using (var stream = service.GetPotentialDistributionImage("p1.png")) Assert.Equal(potential, Read(stream));
        // This test creates no article folder, so asking for ring.png as an article image fails
        // with an IOException or a subclass of it.
        Assert.ThrowsAny<IOException>(() => service.GetArticleImage("ring.png"));
        // An empty file name answers null instead of throwing.
        Assert.Null(service.GetArticleImage(""));
    }

    /// <summary>The locale component as far as the text component uses it: the current culture and its change event.</summary>
    private sealed class LocaleComponent : ILocaleAppComponent
    {
        private CultureInfo _culture;

        public CultureInfo CurrentCulture
        {
            get => _culture;
            // Every set raises CultureChanged, even for an equal culture, and the field is written
            // first so that handlers read the new value.
            set
            {
                _culture = value;
                CultureChanged?.Invoke(this, new CultureEventArgs(value));
            }
        }

        public string CurrentBrowserLanguage { get; set; }
        public CultureInfo CurrentCulturePreview { get; set; }
        /// <summary>
        /// Fixed to en, whatever the current culture is.
        /// </summary>
        public CultureInfo FallbackCulture => CultureInfo.GetCultureInfo("en");
        public IEnumerable<CultureInfo> InstalledCultures => [];
        public IEnumerable<CultureInfo> SupportedCultures => [];
        public IEnumerable<CultureInfo> SupportedCulturesPreview => [];
        public event EventHandler<CultureEventArgs> CultureChanged;
        /// <summary>
        /// Handlers are accepted and dropped, so this event never fires.
        /// </summary>
        public event EventHandler<CultureEventArgs> CultureChanging { add { } remove { } }
    }

    /// <summary>Texts by id and two-letter language, as the application's text database holds them.</summary>
    private sealed class Texts : Dictionary<(string, string), string>, ILocaleTextService
    {
        /// <summary>
        /// An unknown id or language answers the id itself, and the editions filter mode is
        /// ignored.
        /// </summary>
        public string GetText(string textId, CultureInfo cultureInfo, EditionsFilterMode editionsFilterMode = EditionsFilterMode.Use)
            => TryGetValue((textId, cultureInfo.TwoLetterISOLanguageName), out var text) ? text : textId;
    }

    /// <summary>The application configuration as far as the image service reads it: the data folder.</summary>
    private sealed class DataConfiguration(string dataFolderPath) : IConfiguration
    {
        /// <summary>
        /// Only the data folder is answered; every other setting is null.
        /// </summary>
        public string DataFolderPath => dataFolderPath;
        public string this[string settingsName] => null;
        public string ActualEditionFilePath => null;
        public string BreakingNewsFile => null;
        public string ConnectionCode => null;
        public string DynamicTstCloudUrl => null;
        public string ExportGraphicsPath => null;
        public string FeatureConditionsFile => null;
        public string GraphicsPath => null;
        public string IpcCapdFile => null;
        public string LogFilePath => null;
        public string MedapsHtmFilePath => null;
        public string MediaInformationsFile => null;
        public string MediaInformationsPath => null;
        public string NetworkGraphicsPath => null;
        public string ExtractedGraphicsPath => null;
        public string OriginalRemoteNet => null;
        public string SharedContentPath => null;
        public string TargetServer => null;
        public string VirtualDirectoryRootPath => null;
        public string QuadatoExportApiProductionDomain => null;
        public string QuadatoExportApiProductionPath => null;
    }
}
