/*
 * Data lookups for connected axis counts per axis type, mounting position per PPU, base and
 * maximum channel, mode group and axis limits, software filters and two kinds of software
 * grouping.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.Structure;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
internal interface ISinumerik828DDataProvider : ISinumerikDataProvider
{
    int ConnectedAxisCount(Device device, AxisType axisType);

    /// <summary>
    /// Unlike the other lookups, this one takes its JSON loader from the caller.
    /// </summary>
    MountingPosition PpuMountingPosition(string ppu, IGenericJsonLoader loader);

    int MaxPositioningAxis(string cncSoftwareMlfb);

    int MaxInterpolationAxis(string cncSoftwareMlfb);

    int MaxMachiningChannels(string cncSoftwareMlfb);

    int MaxHandlingChannels(string cncSoftwareMlfb);

    /// <summary>
    /// Keyed by a PPU MLFB, while the neighbouring limits take a CNC software MLFB.
    /// </summary>
    int MaxModeGroups(string ppuMlfb);

    int BaseMachiningChannels(string cncSoftwareMlfb);

    int BaseHandlingChannels(string cncSoftwareMlfb);

    int BaseModeGroups(string cncSoftwareMlfb);

    int BaseAxesCount(string cncSoftwareMlfb);

    List<SoftwareFilter> GetAvailableSoftwareFilters(string selectedMotionController);

    /// <summary>
    /// Two overloads: this one filters by application area and software package, while the
    /// parameterless one returns model groupings of a different type.
    /// </summary>
    List<SoftwareGrouping> GetSoftwareGroupings(
               ApplicationArea area,
               SoftwarePackage softwarePackage);

    List<ModelSoftwareGroupings> GetSoftwareGroupings();

    CncSoftwareFilter GetCncSoftwareFilter(string mlfb);

    IEnumerable<string> CncSoftwareMlfbs();
}
