using System.Reflection;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Reports.Tests;

/// <summary>
/// The printing code (016 ReportCreator/TstReport) loads a compiled report template with
/// StiReport.GetReportFromAssembly from its .dll, registers the logo and the content under the content name
/// with RegBusinessObject and synchronizes the dictionary. This follows that path for each report part.
/// A report's constructor creates System.Drawing fonts, which need Windows (GDI+): elsewhere the test loads the
/// assembly and builds the report's dictionary from the report's own business object class, as the end of its
/// InitializeComponent does, and goes on from there.
/// </summary>
public class ReportTemplateTests
{
    public class Logo { public byte[] Logo1 { get; set; } }

    public class Content
    {
        public string Name { get; set; }
        public List<Content> Rows { get; set; } = new();
    }

    [Theory]
    [InlineData("SpindleDeviceProperties", "SpindlePropertiesData", true)]
    [InlineData("DcLinkDevicePropertiesProvider_NewGen", "DcLinkDevicePropertiesData", true)]
    [InlineData("LoadCycleDeviceProperties_NewGen", "LoadCycleDevicePropertiesData", true)]
    [InlineData("MotorOrDriveSystemDeviceProperties", "MotorOrDriveSystemDevicePropertiesData", true)]
    [InlineData("ControlUnit", "ControlUnitData", true)]
    [InlineData("FreqConvDeviceProperties", "FreqConvDevicePropertiesData", false)]
    [InlineData("CommonOverview", "CommonOverviewData", true)]
    [InlineData("RampUpTimePrintTemplate", "ReportObject", true)]
    [InlineData("MechanicalDataDeviceProperties", "MechanicsPropertiesData", true)]
    [InlineData("MessageCenter_NewGen", "MessageCenterData", true)]
    [InlineData("MotorModuleDeviceProperties", "MotorModuleDevicePropertiesData", true)]
    [InlineData("MotionProfileDeviceProperties_NewGen", "MotionProfileDevicePropertiesData", true)]
    [InlineData("OverviewProperties_NewGen", "OverviewPropertiesData", true)]
    [InlineData("MotorDeviceProperties", "RotaryMotorDevicePropertiesData", true)]
    [InlineData("CPDReportTemplate_LoadSettings", "LoadFeederProperties", true)]
    [InlineData("CPDReportTemplate_LoadSettings_SoftStarter", "LoadFeederProperties", true)]
    [InlineData("CPDReportTemplate_MainSwitch", "LoadFeederProperties", true)]
    [InlineData("IpcCatalog", "IpcCatalog", true)]
    [InlineData("LimitsData", "LimitsData", true)]
    [InlineData("OrderListPriceData", "OrderListPriceData", true)]
    [InlineData("SummarizedOrderListData", "SummarizedOrderListData", true)]
    public void Template_is_loaded_from_its_assembly_and_its_data_registered(string template, string contentName, bool typed)
    {
        var path = Path.Combine(AppContext.BaseDirectory, template + ".dll");
        StiReport report;
        if (OperatingSystem.IsWindows())
            report = StiReport.GetReportFromAssembly(path);
        else
        {
            report = new StiReport();
            var type = Assembly.LoadFrom(path).GetType("Reports.Report+" + contentName + "BusinessObject");
            report.Dictionary.BusinessObjects.Add((StiBusinessObject)Activator.CreateInstance(type));
        }
        var content = new Content { Name = "Axis 1", Rows = { new Content { Name = "Row 1" } } };

        report.RegBusinessObject("LogoData", "LogoData", new Logo());
        report.RegBusinessObject(contentName, contentName, content);
        report.Dictionary.SynchronizeBusinessObjects(5);

        var businessObject = report.Dictionary.BusinessObjects[contentName];
        // 006 holds the business object classes without their constructors: the dictionary gets a plain one.
        if (typed) Assert.Equal("Reports.Report+" + contentName + "BusinessObject", businessObject.GetType().FullName);
        Assert.Same(content, businessObject.BusinessObjectValue);
        Assert.Equal("Axis 1", businessObject["Name"]);
        Assert.NotNull(report.Dictionary.BusinessObjects["LogoData"]);
    }
}
