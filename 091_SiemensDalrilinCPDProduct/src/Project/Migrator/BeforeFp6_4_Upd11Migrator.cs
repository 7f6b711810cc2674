/*
 * Checks IEC projects saved before version 2025.10 for fused feeders whose stored fuse holder does
 * not fit their fuse. For each fused feeder with an ordered fuse article, it looks up the fuse
 * details and finds the holder by the feeder's holder order number. It then tests the fit for the
 * fuse's pole mounting and supply voltage. A failed fit changes no data; it posts an info status
 * on the fuse device, which navigates to the fuse device properties, and collects that device for
 * version stamping.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Project.Migrator;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator;

public class BeforeFp6_4_Upd11Migrator : IProjectMigrator
{
    private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
    private readonly IFuseHolderCreator m_FuseHolderCreator;

    private readonly IIecFuseSelector m_IecFuseSelector;

    private readonly IStatusCalculationService m_StatusCalculationService;

    /// <summary>
    /// Parsed as major 2025, minor 10; a source such as 2025.9 needs migration, 2025.10 does not.
    /// </summary>
    public Version TstVersionAtFp6_4Upd11 { get; } = new("2025.10");

    public BeforeFp6_4_Upd11Migrator(
        ICpdMainCircuitEnvironments mainCircuitEnvironments,
        IFuseHolderCreator fuseHolderCreator,
        IIecFuseSelector iecFuseSelector,
        IStatusCalculationService statusCalculationService)
    {
        m_MainCircuitEnvironments = mainCircuitEnvironments;
        m_FuseHolderCreator = fuseHolderCreator;
        m_IecFuseSelector = iecFuseSelector;
        m_StatusCalculationService = statusCalculationService;
    }

    public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
    {
        ArgumentValidator.AssertNotNull(graph, nameof(graph));

        var needsMigration = false;
        if (sourceVersion < TstVersionAtFp6_4Upd11)
        {
            needsMigration = true;
        }

        return new VersionMigrationNeededResult() { NeedsMigration = needsMigration };
    }

    public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        ArgumentValidator.AssertNotNull(graph, nameof(graph));
        ArgumentValidator.AssertNotNull(objectsToUpdateVersionInfo, nameof(objectsToUpdateVersionInfo));

        CheckFuseholderForAllIecFeedersWithFuse(graph, objectsToUpdateVersionInfo);
    }

    private void CheckFuseholderForAllIecFeedersWithFuse(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
    {
        // Only feeders with fused protection are examined; ToList fixes the set before any status
        // is posted.
        var feedersIec = m_MainCircuitEnvironments.Iec.GetFeeders(graph).Where(feederIec => feederIec.ProtectionType == ProtectionType.Fused).ToList();
        foreach (var feederIec in feedersIec)
        {
            var fuseDeviceProperties = feederIec?.FuseDevice;
            var fuse = fuseDeviceProperties?.Article;
            // Feeders without a fuse article, or with an empty fuse order number, have nothing to
            // check.
            if (fuse == null || String.IsNullOrEmpty(fuse.Mlfb))
            {
                continue;
            }

            var fuseDetails = m_IecFuseSelector.GetFuseDetails(fuse.Mlfb);
            // First known holder whose order number equals the feeder's stored holder order
            // number; when none matches, the feeder gets no status.
            var fuseHolder = m_FuseHolderCreator.GetAllFuseHolders().FirstOrDefault(x => x.Mlfb == fuseDeviceProperties!.FuseHolderOrderNumber);
            // A fuse count of exactly one is checked as single-pole mounting, and any other count
            // as not single-pole.
            var singlePoleMount = fuse.Count == 1;
            if (fuseHolder != null && !fuseHolder.FitsFuse(fuseDetails, singlePoleMount, fuseDetails.SupplyVoltage))
            {
                var fuseHolderNotFittingStatus = new DeviceStatusResult("Attention", "FuseAccessoryRemovedInfoMessage", CalculationResultType.Info)
                {
                    NavigationCallback = delegate(INavigationService navigationService)
                    {
                        navigationService.Navigate(fuseDeviceProperties);
                    }
                };
                // Posted under the fixed fuse-holder status id for the fuse device; the holder
                // selection itself is not changed here.
                m_StatusCalculationService.UpdateResult(fuseDeviceProperties!.Device, Constants.FuseHolderNotFittingFuseStatusGuid, fuseHolderNotFittingStatus);
                objectsToUpdateVersionInfo.Add(graph.GetWriter(fuseDeviceProperties.Device));
            }
        }
    }
}
