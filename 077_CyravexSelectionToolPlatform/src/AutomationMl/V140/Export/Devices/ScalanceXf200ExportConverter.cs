/*
 * Chooses between two export converters for each device. The modular rack converter is used when
 * the switch article's Mlfb equals the stored constant, and the standard converter is used
 * otherwise, including when no switch article is found. CreateDevice and GetDeviceItems forward to
 * the chosen converter.
 */
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;

internal class ScalanceXf200ExportConverter:
    ScalanceExportConverterBase
{
    private const string ScalanceXf2042Ba = "6GK5204-2AA00-2GF2";

    public ScalanceXf200ExportConverter(ISolutionGraph solutionGraph,
        IProductService productService,
        IEquipmentIdentifierService equipmentIdentifierService,
        ExportState state)
        : base(solutionGraph, productService, equipmentIdentifierService, state)
    {
    }

    /// <summary>
    /// Builds a new converter on each call, passing on this instance's graph, services and shared
    /// export State.
    /// </summary>
    private IExportConverter ActualConverter(Cyravex.Business.SelectionTool.Model.Device device)
    {
        if (GetSwitchArticle(device)?.Mlfb is ScalanceXf2042Ba)
        {
            return new ScalanceModularRackExportConverter(SolutionGraph, ProductService, EquipmentIdentifierService, State);
        }

        return new ScalanceExportConverter(SolutionGraph, ProductService, EquipmentIdentifierService, State);
    }

    #region Implementation of IExportConverter

    public override IDevice CreateDevice(Cyravex.Business.SelectionTool.Model.Device device)
        => ActualConverter(device).CreateDevice(device);

    public override IEnumerable<IDeviceItem> GetDeviceItems(Cyravex.Business.SelectionTool.Model.Device device)
        => ActualConverter(device).GetDeviceItems(device);

    #endregion
}
