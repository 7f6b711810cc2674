/*
 * Data lookups mostly keyed by MLFB. They cover axis, channel and mode group limits, CNC and PLC
 * RAM extension count, size and MLFB, and counts of axes with safety flags. They also return
 * software filters, groupings and pairs of methods that name a compatible software for a selected
 * CNC software and give its price.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Software.Structure;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;
internal interface ISinumerikOneDataProvider : ISinumerikDataProvider
{
    int ConnectedAxisCount(Device device, AxisType axisType);

    int MaxInterpolationAxis(string mlfb);

    int MaxPositioningAxis(string mlfb);

    int MaxPlcAuxiliaryAxis(string mlfb);

    int MaxMachiningChannels(string mlfb);

    int MaxModeGroups(string mlfb);

    /// <summary>
    /// These two take no MLFB, unlike the Max lookups beside them.
    /// </summary>
    int BaseMachiningChannels();

    int BaseModeGroups();

    int MaxAxesTotal(string mlfb);

    /// <summary>
    /// Each RAM kind has three lookups per MLFB: maximum extension count, the size of one
    /// extension, and its MLFB.
    /// </summary>
    int MaxExtensionCncRamCount(string mlfb);

    double CncRamExtensionSize(string mlfb);

    string CncRamExtensionMlfb(string mlfb);

    int MaxExtensionPlcRamCount(string mlfb);

    double PlcRamExtensionSize(string mlfb);

    string PlcRamExtensionMlfb(string mlfb);

    int GetAxesWithSafetyFlagsCount(Device device);

    List<SoftwareFilter> GetAvailableSoftwareFilters(string selectedMotionController);

    CncSoftwareFilter GetCncSoftwareFilter(string mlfb);

    /// <summary>
    /// Both the name and the price in each Compatible pair are nullable, so callers must handle a
    /// missing result for each separately.
    /// </summary>
    public string? GetCompatibleSiAxesSpindleSoftware(string cncSoftware);

    public decimal? GetPriceCompatibleSiAxesSpindleSoftware(string selectedCncSoftware);

    public string? GetCompatibleMultiSiAxesSpindleSoftware(string selectedCncSoftware);

    public decimal? GetPriceCompatibleMultiSiAxesSpindleSoftware(string selectedCncSoftware);

    public string? GetCompatibleIntAxesSoftware(string cncSoftware);

    public decimal? GetPriceCompatibleIntAxesSoftware(string selectedCncSoftware);

    public string? GetCompatiblePosAxesSoftware(string cncSoftware);

    public decimal? GetPriceCompatiblePosAxesSoftware(string selectedCncSoftware);

    public string? GetCompatibleChannelSoftware(string cncSoftware);

    public decimal? GetPriceCompatibleChannelSoftware(string selectedCncSoftware);

    public string? GetCompatibleMultiAxesSpindleSoftware(string selectedCncSoftware);

    public decimal? GetPriceCompatibleMultiAxesSpindleSoftware(string selectedCncSoftware);

    List<ModelSoftwareGroupings> GetSoftwareGroupings();

    /// <summary>
    /// Unlike the Compatible lookups, this returns a non-nullable string and takes no input.
    /// </summary>
    string GetIntegratedSafetyAxisLicenseMlfb();
}
