// Stand-in for the Stimulsoft report engine (Stimulsoft.Report), written from its callers: the report class that
// compiled report templates derive from, with its pages, styles, dictionary and the registration of business
// objects. It renders nothing: Render marks the report rendered and produces no pages; export and print have no
// pages to write.
using System.Drawing;
using System.Reflection;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report
{
    public enum StiCalculationMode { Compilation, Interpretation }
    public enum StiReportUnitType { Centimeters, HundredthsOfInch, Inches, Millimeters }
    public enum StiReportLanguageType { CSharp, VB, JS }

    public class StiPagesCollection : List<StiPage>
    {
        public void AddRange(StiPage[] pages) => base.AddRange(pages);
    }

    public class StiStylesCollection : List<StiBaseStyle>
    {
        public void AddRange(StiBaseStyle[] styles) => base.AddRange(styles);
        public StiBaseStyle this[string name] => Find(s => s.Name == name);
    }

    public abstract class StiBaseStyle : StiBase
    {
        public string Description { get; set; }
    }

    public class StiStyle : StiBaseStyle
    {
        public Font Font { get; set; }
        public StiBorder Border { get; set; } = new StiBorder();
        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);
        public StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.Black);
        public StiBrush NegativeTextBrush { get; set; } = new StiSolidBrush(Color.Red);
        public StiTextHorAlignment HorAlignment { get; set; }
        public StiVertAlignment VertAlignment { get; set; }
        public bool AllowUseHorAlignment { get; set; }
        public bool AllowUseVertAlignment { get; set; }
        public Image Image { get; set; }
    }

    public class StiReportResource
    {
        public StiReportResource(string resourceName, string componentName, string propertyName)
        {
            ResourceName = resourceName; ComponentName = componentName; PropertyName = propertyName;
        }
        public string ResourceName { get; }
        public string ComponentName { get; }
        public string PropertyName { get; }
    }

    public class StiReport : IDisposable
    {
        public StiReport()
        {
            Dictionary = new StiDictionary(this);
        }

        public StiDictionary Dictionary { get; }
        public StiPagesCollection Pages { get; } = new StiPagesCollection();
        public StiPagesCollection RenderedPages { get; } = new StiPagesCollection();
        public StiStylesCollection Styles { get; } = new StiStylesCollection();
        public List<StiBusinessObjectData> BusinessObjectsStore { get; } = new List<StiBusinessObjectData>();
        public List<StiReportResource> ReportResources { get; } = new List<StiReportResource>();
        public StiBookmark Bookmark { get; set; } = new StiBookmark();
        public StiBookmark ManualBookmark { get; set; } = new StiBookmark();

        public bool NeedsCompiling { get; set; } = true;
        public bool IsRendered { get; set; }
        public StiCalculationMode CalculationMode { get; set; }
        public StiEngineVersion EngineVersion { get; set; } = StiEngineVersion.EngineV2;
        public string Key { get; set; }
        public int PreviewSettings { get; set; }
        public string[] ReferencedAssemblies { get; set; }
        public string[] DataBandsUsedInPageTotals { get; set; }
        public string ReportAlias { get; set; }
        public string ReportName { get; set; }
        public string ReportFile { get; set; }
        public string ReportGuid { get; set; }
        public string ReportVersion { get; set; }
        public DateTime ReportChanged { get; set; }
        public DateTime ReportCreated { get; set; }
        public StiReportUnitType ReportUnit { get; set; }
        public StiUnit Unit { get; set; } = StiUnit.Centimeters;
        public StiReportLanguageType ScriptLanguage { get; set; }
        public DateTime Today => DateTime.Today;

        /// <summary>Running line number of the band being rendered (1 for the first line).</summary>
        public int Line { get; set; } = 1;

        public object IIF(bool condition, object trueValue, object falseValue) => condition ? trueValue : falseValue;

        public event EventHandler EndRender;

        /// <summary>Loads the compiled report that the assembly at the path holds: the first public class
        /// derived from StiReport, created with its default constructor.</summary>
        public static StiReport GetReportFromAssembly(string assemblyFile)
        {
            var assembly = Assembly.LoadFrom(assemblyFile);
            return GetReportFromAssembly(assembly);
        }

        public static StiReport GetReportFromAssembly(Assembly assembly)
        {
            var type = assembly.GetExportedTypes().FirstOrDefault(t => typeof(StiReport).IsAssignableFrom(t) && !t.IsAbstract)
                ?? throw new ArgumentException($"The assembly {assembly.GetName().Name} holds no report.");
            return (StiReport)Activator.CreateInstance(type);
        }

        /// <summary>Loads a report template file. The stand-in cannot read the template layout: the report keeps
        /// the file name and stays without pages.</summary>
        public void Load(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Report template not found.", path);
            ReportFile = path;
        }

        /// <summary>Registers the data of a business object under its name; the business object of that name
        /// in the dictionary reads its values from it.</summary>
        public void RegBusinessObject(string category, string name, string alias, object value)
        {
            BusinessObjectsStore.RemoveAll(d => d.Name == name);
            BusinessObjectsStore.Add(new StiBusinessObjectData(category, name, alias, value));
        }

        public void RegBusinessObject(string name, string alias, object value) => RegBusinessObject("", name, alias, value);

        /// <summary>The stand-in lays out no pages: rendering marks the report rendered with no rendered pages.</summary>
        public StiReport Render(bool showProgress)
        {
            RenderedPages.Clear();
            IsRendered = true;
            EndRender?.Invoke(this, EventArgs.Empty);
            return this;
        }

        /// <summary>The stand-in has no exporters: it writes no document.</summary>
        public StiReport ExportDocument(StiExportFormat format, string fileName, StiExportSettings settings) => this;
        public StiReport ExportDocument(StiExportFormat format, Stream stream, StiExportSettings settings) => this;
        public Task<StiReport> ExportDocumentAsync(StiExportFormat format, string fileName, StiExportSettings settings) => Task.FromResult(this);
        public Task<StiReport> ExportDocumentAsync(StiExportFormat format, Stream stream, StiExportSettings settings) => Task.FromResult(this);

        /// <summary>The stand-in has no printer output (so it raises no ReportPrinting) and no designer window.</summary>
        public void Print(bool showPrintDialog = true) { }
        public void Design() { }

        /// <summary>Anchors mark places in the rendered pages; the stand-in renders none.</summary>
        public void AddAnchor(object value) { }

        /// <summary>Text of a value as a text component prints it.</summary>
        public string ToString(object sender, object value, bool allowExcelCheck) => value?.ToString() ?? string.Empty;
        public string ToString(object value) => value?.ToString() ?? string.Empty;

        /// <summary>Converts a value to the given type; with convertNulls a null or DBNull becomes the type's default.</summary>
        public static object ChangeType(object value, Type conversionType, bool convertNulls)
        {
            if (value == null || value is DBNull)
                return convertNulls && conversionType.IsValueType ? Activator.CreateInstance(conversionType) : null;
            if (conversionType.IsInstanceOfType(value)) return value;
            var target = Nullable.GetUnderlyingType(conversionType) ?? conversionType;
            if (target == typeof(string)) return value.ToString();
            if (target.IsEnum) return Enum.Parse(target, value.ToString());
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public void Dispose() { }
    }

    public static class Totals
    {
        /// <summary>Number of rows of the data band's business object.</summary>
        public static long Count(StiDataBand band) =>
            band.Report?.Dictionary.BusinessObjects.SelectMany(Flatten).FirstOrDefault(b => b.Guid == band.BusinessObjectGuid)?.Count ?? 0;

        /// <summary>Number of rows of a business object.</summary>
        public static long Count(StiBusinessObject businessObject) => businessObject.Count;

        private static IEnumerable<StiBusinessObject> Flatten(StiBusinessObject b) => b.BusinessObjects.SelectMany(Flatten).Prepend(b);
    }

    public class StiBookmark
    {
        public StiBookmark() { }
        public StiBookmark(string text, string componentGuid) { Text = text; ComponentGuid = componentGuid; }
        public string Text { get; set; }
        public string ComponentGuid { get; set; }
        public StiEngineVersion Engine { get; set; }
        public StiBookmarksCollection Bookmarks { get; } = new StiBookmarksCollection();
    }

    public class StiBookmarksCollection : List<StiBookmark> { }

    public static class StiOptions
    {
        public static class Engine
        {
            public static bool ForceInterpretationMode { get; set; }

            public static class GlobalEvents
            {
                public static event EventHandler ReportPrinting;
            }
        }
    }
}

namespace Stimulsoft.Report.Engine
{
    public enum StiEngineVersion { All, EngineV1, EngineV2 }
}

namespace Stimulsoft.Report.Units
{
    public enum StiUnit { Centimeters, HundredthsOfInch, Inches, Millimeters }
}

namespace Stimulsoft.Report.Export
{
    public enum StiExportFormat { None, Pdf, Xps, Word2007, Html, Excel2007 }
    public enum StiImageResolutionMode { Exactly, NoMoreThan, Auto }

    public abstract class StiExportSettings
    {
        public float ImageQuality { get; set; } = 0.75f;
        public float ImageResolution { get; set; } = 100;
    }

    public class StiPdfExportSettings : StiExportSettings
    {
        public StiImageResolutionMode ImageResolutionMode { get; set; }
    }

    public class StiXpsExportSettings : StiExportSettings { }

    public class StiWord2007ExportSettings : StiExportSettings
    {
        public bool UsePageHeadersAndFooters { get; set; }
    }
}
