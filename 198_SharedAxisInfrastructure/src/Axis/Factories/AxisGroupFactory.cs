/*
 * Creates a new axis group under a parent group and seeds its persisted properties.
 * CreateAxisInGroup asks the name service for a name and creates the group through the object
 * manager. It then writes a single-axis drive type and the common defaults through the default
 * property setter. After that it branches: a multi-axis request resolves the enclosing multi-axis
 * group and applies defaults for that group's kind, while a single-axis request skips this step.
 * In both branches, if a last-modified axis is found, its portfolio is copied onto the new axis
 * after the defaults, so the copied values land on top of them.
 */
using Shared.Axis.Infrastructure.Interfaces.Axis.ObjectManager;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.MultiAxis.Infrastructure.Interfaces.Persistence;
using Shared.MultiAxis.Infrastructure.Interfaces.Navigation;

namespace Shared.Axis.Infrastructure.Axis.Factories;

public class AxisGroupFactory : Shared.Axis.Infrastructure.Interfaces.Axis.Factories.IAxisGroupFactory
{
    private ISizerObjectManager SizerObjectManager { get; }
    private IAxisDefaultPropertySetter AxisDefaultPropertySetter { get; }
    private ISizerNameService SizerNameService { get; }
    private IReadOnlyAxisObjectManager ReadOnlyAxisObjectManager { get; }
    private IAxisPortfolioFinder PortfolioFinder { get; }
    private IReadOnlyMultiAxisPersistence MultiAxisPersistence { get; }

    public AxisGroupFactory(
        ISizerObjectManager sizerObjectManager,
        IAxisDefaultPropertySetter axisDefaultPropertySetter,
        IReadOnlyAxisObjectManager readOnlyAxisObjectManager,
        IAxisPortfolioFinder portfolioFinder,
        IReadOnlyMultiAxisPersistence multiAxisPersistence,
        ISizerNameService sizerNameService
        )
    {
        SizerObjectManager = sizerObjectManager;
        AxisDefaultPropertySetter = axisDefaultPropertySetter;
        ReadOnlyAxisObjectManager = readOnlyAxisObjectManager;
        PortfolioFinder = portfolioFinder;
        MultiAxisPersistence = multiAxisPersistence;
        SizerNameService = sizerNameService;
    }

    /// <summary>
    /// Returns null, with nothing created, when the name service gives a null or empty name. A null
    /// parent throws before any service is called.
    /// </summary>
    public SizerAxis? CreateAxisInGroup(SizerGroup parentGroup, string axisNameId, bool isMultiAxis)
    {
        if (parentGroup == null)
        {
            throw new InvalidOperationException("Parent group must be specified");
        }
        var name = SizerNameService.CreateName(parentGroup, axisNameId);

        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        // Wraps the created group's object id as a SizerAxis, and every later write targets that
        // id.
        var axisGroup = new SizerAxis(SizerObjectManager.CreateSizerGroup(parentGroup, Guids4Plugin.AxisGroupTypeId, name).ObjectId);
        // Writes SingleAxis even for multi-axis requests. In the multi path, SetMultiDefaults or
        // SetCoupledSingleDefaults later overwrite the drive type with the kind's own value.
        AxisDefaultPropertySetter.SetAxisIsSingleOrMulti(axisGroup, AxisDriveType.SingleAxis);
        AxisDefaultPropertySetter.SetCommonDefaultPropertiesForGroup(axisGroup);

        if (isMultiAxis)
        {
            // Resolves the multi-axis group for parentGroup through the read-only axis object
            // manager. When none is found, a multi-axis request throws here.
            var multiAxisGroup = ReadOnlyAxisObjectManager.GetMultiAxisGroup(parentGroup);
            if (multiAxisGroup == null)
            {
                throw new InvalidOperationException("Parent group must be a MultiAxisGroup");
            }

            SetAxisPortfolioToMultiAxis(multiAxisGroup, parentGroup, axisGroup);
        }
        else
        {
            SetAxisPortfolioToSingleAxis(axisGroup);
        }

        return axisGroup;
    }

    private void SetAxisPortfolioToSingleAxis(SizerAxis sizerAxis)
    {
        // The source is the single axis whose portfolio was modified most recently. When there is
        // none, the new axis keeps only the defaults already written.
        var lastModifiedAxis = PortfolioFinder.GetSingleAxisWithLastModifiedPortfolio();

        if (lastModifiedAxis == null)
        {
            return;
        }

        AxisDefaultPropertySetter.CopyAllPortfolio(lastModifiedAxis, sizerAxis);
    }

    private void SetAxisPortfolioToMultiAxis(SizerMultiAxis multiAxisGroup, SizerGroup parentGroup, SizerAxis sizerAxis)
    {
        // The lookup is done before the kind check, so it runs even when the switch below throws.
        var lastModifiedAxis = PortfolioFinder.GetAxisWithLastModifiedPortfolio(parentGroup);

        var multiAxisGroupKind = MultiAxisPersistence.GetMultiAxisGroupKind(multiAxisGroup);

        // Only CoupledSingleAxis and MultiAxis get defaults. A null kind or any other value
        // throws, so the multi-axis group's kind must be readable before axes are added to it.
        switch (multiAxisGroupKind)
        {
            case MultiAxisGroupKind.CoupledSingleAxis:
                AxisDefaultPropertySetter.SetCoupledSingleDefaults(sizerAxis);
                break;
            case MultiAxisGroupKind.MultiAxis:
                AxisDefaultPropertySetter.SetMultiDefaults(sizerAxis);
                break;
            // ReSharper disable once RedundantCaseLabel
            case null:
            default:
                throw new InvalidOperationException($"Unknown MultiAxisGroupKind: {multiAxisGroupKind}");
        }

        // The copy is skipped when no axis in the parent group has a last-modified portfolio,
        // leaving just the kind defaults.
        if (lastModifiedAxis == null)
        {
            return;
        }

        // Runs after the kind defaults, so any values the copy writes replace them on the target.
        AxisDefaultPropertySetter.CopyAllPortfolio(lastModifiedAxis, sizerAxis);
    }
}
