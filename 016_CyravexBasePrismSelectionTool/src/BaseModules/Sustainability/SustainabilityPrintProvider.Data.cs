// SustainabilityPrintProvider.Data: the report data (GetSustainabilityData), the part of the partial class missing from the first commit.
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Sustainability;

public partial class SustainabilityPrintProvider
{
    /// <summary>
    /// The global warming potential of every device of the solution and of the project as a whole, with the report's
    /// headings in the current language.
    /// </summary>
    private SustainabilityData GetSustainabilityData()
    {
        var devices = _solutionGraph.GetIdentifiables<Device>()
            .Select(device => _deviceGlobalWarmingProvider.GetDeviceGlobalWarmingPotential(device))
            .Where(potential => potential != null)
            .ToList();
        var project = _projectGlobalWarmingProvider.GetProjectGlobalWarmingPotential();

        return new SustainabilityData
        {
            Devices = devices,
            Project = project,
            Titles = project?.Titles ?? devices.FirstOrDefault()?.Titles,
            GlobalWarmingPotentialHeader = _textAppComponent.GetText("Sustainability.Report.GlobalWarmingPotential"),
            ProjectGlobalWarmingPotentialHeader = _textAppComponent.GetText("Sustainability.Report.ProjectGlobalWarmingPotential"),
            ArticlesGlobalWarmingPotentialHeader = _textAppComponent.GetText("Sustainability.Report.ArticlesGlobalWarmingPotential"),
            ArticleNumberHeader = _textAppComponent.GetText("Sustainability.Report.ArticleNumber"),
            DescriptionHeader = _textAppComponent.GetText("Sustainability.Report.Description"),
            QuantityHeader = _textAppComponent.GetText("Sustainability.Report.Quantity"),
            HeaderLogoBytes = PrintObjectWithSiemensHeader.GetSiemensHeaderBytes()
        };
    }
}
