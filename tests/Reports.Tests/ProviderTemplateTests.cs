using System.Collections;
using System.Reflection;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Load.UI.Printing.LoadCharacteristic;
using Desktop.Load.UI.PrintingNewGen.ProxyClasses;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadFeederProperties;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Reports.Tests;

/// <summary>
/// The templates of the plug-ins' print providers that the first commit did not hold (450-457) and 033's load group
/// protector page: the control-panel designer's CpdReportProvider (089) hands each page a LoadFeederPropertiesObject
/// under the content name LoadFeederProperties and names the template @"Reporting\Templates\&lt;name&gt;.dll", the load
/// characteristic's provider (173) its report object under LoadCharacteristicDevicePropertiesData. The printing code
/// (016 ReportCreator) loads the template from its assembly, registers the logo and the content and synchronizes the
/// dictionary; the plug-ins' builds copy the templates to those folders, here they lie beside the test. These templates
/// create no fonts, so they load on every system.
/// </summary>
public class ProviderTemplateTests
{
    [Theory]
    [InlineData("CPDReportTemplate_Disclaimer")]
    [InlineData("CPDReportTemplate_Infeed")]
    [InlineData("CPDReportTemplate_InfeedSettings")]
    [InlineData("CPDReportTemplate_FeederSettings")]
    [InlineData("CPDReportTemplate_SLD")]
    [InlineData("CPDReportTemplate_Infobox")]
    [InlineData("CPDReportTemplate_UDL")]
    [InlineData("CPDReportTemplate_LoadgroupProtector")]
    public void Designer_page_template_is_loaded_from_its_assembly_and_reads_the_page(string template)
    {
        var provider = typeof(LoadFeederPropertiesObject).Assembly.GetType("Siemens.Dalrilin.CPD.Product.Reporting.CpdReportProvider");
        Assert.Contains(@"Reporting\Templates\" + template + ".dll", provider.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Select(f => f.GetRawConstantValue()));
        var page = new LoadFeederPropertiesObject { Name = "Settings [M1]" };

        var businessObject = Register(template, "LoadFeederProperties", page);

        Assert.Equal("Settings [M1]", businessObject["Name"]);
        AssertReadsPropertiesOf(page, typeof(LoadFeederPropertiesObject), businessObject);
    }

    [Fact]
    public void Load_characteristic_template_is_loaded_from_its_assembly_and_reads_the_report_object()
    {
        var content = new LoadCharacteristicDevicePropertiesReportObject
        {
            GeneralLabels = new LoadCharasteristicLabels { DeviceName = "Load characteristic 1", CharacteristicTypeLabel = "Constant torque data" },
            InputParametersTable = new PrintableTable<ParameterRow> { Rows = { new ParameterRow { Name = "Base load", Value = "10 kW" } } },
            FurtherLoadPointsTable = new PrintableTable<FurtherLoadRow> { Rows = { new FurtherLoadRow { Index = 2, Rows = [] } } },
            SpecialProductProperties = new TableData { DataDictionary = new Dictionary<string, string> { ["Editor"] = "A. User" } }
        };

        var businessObject = Register("LoadCharacteristicDeviceProperties", "LoadCharacteristicDevicePropertiesData", content);

        Assert.Equal("Constant torque data", businessObject.BusinessObjects["GeneralLabels"]["CharacteristicTypeLabel"]);
        Assert.Equal("10 kW", businessObject.BusinessObjects["InputParametersTable"].BusinessObjects["Rows"]["Value"]);
        Assert.Equal("A. User", businessObject.BusinessObjects["SpecialProductProperties"].BusinessObjects["DataDictionary"]["Value"]);
        AssertReadsPropertiesOf(content, content.GetType(), businessObject);
    }

    private static StiBusinessObject Register(string template, string contentName, object content)
    {
        var report = StiReport.GetReportFromAssembly(Path.Combine(AppContext.BaseDirectory, template + ".dll"));
        report.RegBusinessObject("LogoData", "LogoData", new ReportTemplateTests.Logo());
        report.RegBusinessObject(contentName, contentName, content);
        report.Dictionary.SynchronizeBusinessObjects(5);

        var businessObject = report.Dictionary.BusinessObjects[contentName];
        Assert.Equal("Reports.Report+" + contentName + "BusinessObject", businessObject.GetType().FullName);
        Assert.Same(content, businessObject.BusinessObjectValue);
        Assert.Single(report.Pages);
        return businessObject;
    }

    /// <summary>Each column that the template reads is a property of the print data (of the value where it is set) with
    /// the column's type; each child business object is one too, its rows the items of a list.</summary>
    private static void AssertReadsPropertiesOf(object value, Type declared, StiBusinessObject businessObject)
    {
        var type = value?.GetType() ?? declared;
        foreach (var column in businessObject.Columns)
            Assert.True(Property(type, column.Name)?.PropertyType == column.Type, $"{type.Name}.{column.Name}");
        foreach (var child in businessObject.BusinessObjects)
        {
            var property = Property(type, child.Name);
            Assert.True(property != null, $"{type.Name}.{child.Name}");
            var childValue = value == null ? null : property.GetValue(value);
            var list = property.PropertyType != typeof(string) ? property.PropertyType.GetInterfaces().Append(property.PropertyType)
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)) : null;
            if (list != null)
                AssertReadsPropertiesOf((childValue as IEnumerable)?.Cast<object>().FirstOrDefault(), list.GetGenericArguments()[0], child);
            else
                AssertReadsPropertiesOf(childValue, property.PropertyType, child);
        }
    }

    private static PropertyInfo Property(Type type, string name)
    {
        for (var declaring = type; declaring != null; declaring = declaring.BaseType)
            if (declaring.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is { } property)
                return property;
        return null;
    }
}
