/*
 * Supplies the cable, drive, DRIVE-CLiQ topology, portfolio and axis cable plugin modules.
 */
using Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types;

public interface ISizerModuleResolver
{
    PluginSubModule ResolveCableNewOverviewModule();

    PluginSubModule ResolveDriveOverviewModule();

    PluginSubModule ResolveDriveCliqTopologyModule();

    PluginModule ResolvePortfolioSelection();

    PluginModule ResolveAxisCableConnectionModule();
}
