using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Constants;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.SelectionTool.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Reports.Tests;

/// <summary>
/// The shell's pages of every print (disclaimer, index, title) and the order lists of a mall member and of the
/// hierarchical grouping: 016 builds their PrintData (015: the template file must exist) from the template's file name
/// and its print object, loads the template from its assembly, registers the logo and the content under the content
/// name and synchronizes the dictionary. The shell copies the templates to data/Printing/Templates; here they lie
/// beside the test. These templates create no fonts in their constructors, so they load on every system.
/// </summary>
public class PrintTemplateTests
{
    [Theory]
    [InlineData("DisclaimerPrintData", "DisclaimerPrintData", "Cyravex.Base.SelectionTool.Printing.ValueObjects.DisclaimerPrintObject")]
    [InlineData("IndexData", "IndexData", "Cyravex.Base.SelectionTool.Printing.ValueObjects.IndexDataPrintObject")]
    [InlineData("TitlePageTemplate", "TitlePrintData", "Cyravex.Base.Prism.SelectionTool.Printing.PrintObjects.TitlePrintData")]
    [InlineData("SummarizedOrderListPriceData", "SummarizedOrderListPriceData", "Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects.SummarizedPrintObject")]
    [InlineData("HierarchicalOrderListPrice", "HierarchicalOrderListPrice", "Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects.HierarchicalOrderListPrintObject")]
    public void Template_is_loaded_from_its_assembly_and_reads_its_print_data(string template, string contentName, string printObjectType)
    {
        var type = typeof(DisclaimerPrintObject).Assembly.GetType(printObjectType) ?? typeof(PrintObjectWithSiemensHeader).Assembly.GetType(printObjectType);
        // The print objects' constructors ask the text, graphic and graph services: the test reads their types only.
        var printData = new PrintData(RuntimeHelpers.GetUninitializedObject(type), contentName, Path.Combine(AppContext.BaseDirectory, template + ".dll"));

        using var report = StiReport.GetReportFromAssembly(printData.TemplatePath);
        report.RegBusinessObject("LogoData", "LogoData", new LogoPrintObject(() => new byte[0]));
        report.RegBusinessObject(printData.ContentName, printData.ContentName, printData.Content);
        report.Dictionary.SynchronizeBusinessObjects(PrintingHelper.SynchronizationDepth);

        var businessObject = report.Dictionary.BusinessObjects[contentName];
        Assert.Equal("Reports.Report+" + contentName + "BusinessObject", businessObject.GetType().FullName);
        Assert.Same(printData.Content, businessObject.BusinessObjectValue);
        Assert.NotNull(report.Dictionary.BusinessObjects["LogoData"]);
        AssertReadsPropertiesOf(type, businessObject);
    }

    /// <summary>The hierarchical order list's rows are a list that hides the grouped list's (019): the template reads a
    /// device row and the article row below it.</summary>
    [Fact]
    public void Hierarchical_order_list_reads_its_group_and_article_rows()
    {
        var content = new HierarchicalOrderListPrintObject(new GroupedPrintObject());
        content.GroupDataObjects.Add(new HierarchicalGroupDataObject { Group = "PLC_1", Id = "1" });
        content.GroupDataObjects.Add(new HierarchicalGroupDataObject { GroupedObject = new GroupedObject { ArticleNumber = "6ES7511-1AK02-0AB0" }, ParentId = "1", Id = "2" });
        using var report = StiReport.GetReportFromAssembly(Path.Combine(AppContext.BaseDirectory, "HierarchicalOrderListPrice.dll"));
        report.RegBusinessObject("HierarchicalOrderListPrice", "HierarchicalOrderListPrice", content);

        var rows = report.Dictionary.BusinessObjects["HierarchicalOrderListPrice"].BusinessObjects["GroupDataObjects"];
        Assert.Equal(2, rows.Count);
        Assert.Equal("PLC_1", rows["Group"]);
        rows.Position = 1;
        Assert.Equal("1", rows["ParentId"]);
        Assert.Equal("6ES7511-1AK02-0AB0", rows.BusinessObjects["GroupedObject"]["ArticleNumber"]);
    }

    /// <summary>Each column that the template reads is a property of the print object with the column's type; each
    /// child business object is one too, its rows the items of a list.</summary>
    private static void AssertReadsPropertiesOf(Type type, StiBusinessObject businessObject)
    {
        foreach (var column in businessObject.Columns)
            Assert.True(Property(type, column.Name)?.PropertyType == column.Type, $"{type.Name}.{column.Name}");
        foreach (var child in businessObject.BusinessObjects)
        {
            var property = Property(type, child.Name);
            Assert.True(property != null, $"{type.Name}.{child.Name}");
            var childType = typeof(IEnumerable).IsAssignableFrom(property.PropertyType) ? property.PropertyType.GetGenericArguments()[0] : property.PropertyType;
            AssertReadsPropertiesOf(childType, child);
        }
    }

    /// <summary>The property of that name that the type itself declares or, failing that, its nearest base.</summary>
    private static PropertyInfo Property(Type type, string name)
    {
        for (var declaring = type; declaring != null; declaring = declaring.BaseType)
            if (declaring.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is { } property)
                return property;
        return null;
    }
}
