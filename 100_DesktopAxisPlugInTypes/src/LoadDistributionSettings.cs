/*
 * Reads and writes the load-distribution settings of one axis group in an editable group graph.
 * Group-drive values live on the axis group itself, while gantry and main/sub values live on the
 * axis's parent group, and they only count when that parent is a gantry or main/sub group. Getters
 * restore stored values through SerializationHelperCommons and return fixed defaults when the
 * parent is not the matching kind. Every setter wraps its writes in a SizerCommand that runs at
 * once and gets writers from the command's graph accessor. The two selection setters build or
 * remove the parent group structure and then dispatch a LoadDistributionChanged event.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Axis.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;
using Shared.Plugin.Mediator;
using Shared.Load.DomainModel;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Plugin.GraphChanges;
using Siemens.Sizer.Significance;
using Desktop.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn.SizerVersionControl;
using Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup;

namespace Desktop.Axis.PlugIn.Types;

/// <summary>
/// Holds only injected references and no cached values, so every getter reads the graph again. The
/// axis's current parent decides whether gantry or main/sub values apply.
/// </summary>
public class LoadDistributionSettings : ILoadDistributionSettings, IReadOnlyLoadDistributionSettings
{
    private readonly IBackendServiceContainer _tstServices;
    private readonly ILoadDistributionStructureManipulator _gantryStructureManipulator;
    /// <summary>
    /// Both manipulators share one interface. The gantry one is used only by SetGantrySelection and
    /// the main/sub one only by SetMainSubSelection.
    /// </summary>
    private readonly ILoadDistributionStructureManipulator _mainSubStructureManipulator;
    private readonly IReadOnlyExtensibleGroup _axis;
    private readonly IGraphChangeDispatcher _graphChangeDispatcher;

    public LoadDistributionSettings(IBackendServiceContainer tstServices,
        ILoadDistributionStructureManipulator gantryStructureManipulator,
        ILoadDistributionStructureManipulator mainSubStructureManipulator,
        IReadOnlyExtensibleGroup axis,
        IGraphChangeDispatcher graphChangeDispatcher)
    {
        _tstServices = tstServices;
        _gantryStructureManipulator = gantryStructureManipulator;
        _mainSubStructureManipulator = mainSubStructureManipulator;
        _axis = axis;
        _graphChangeDispatcher = graphChangeDispatcher;
    }
    /// <summary>
    /// Turns a missing restored value into an InvalidOperationException. A getter that uses it
    /// therefore throws if its key was never stored.
    /// </summary>
    private static T CheckForNull<T>(T? value) where T : struct
    {
        if (!value.HasValue)
        {
            throw new InvalidOperationException($"Property value should not be null");
        }
        return value.Value;
    }

    public bool IsGantry()
    {
        return ((IReadOnlyGroup)_axis).GetParent().IsGantryGroup();
    }
    
    public bool IsMainSub()
    {
        return ((IReadOnlyGroup)_axis).GetParent().IsMainSubGroup();
    }
    
    /// <summary>
    /// Reads from the axis group itself. The three group-drive values are written together by
    /// SetGroupDriveSelection.
    /// </summary>
    public bool GetGroupDriveSelection()
    {
        return CheckForNull(SerializationHelperCommons.RestoreBool(_axis, "GroupDriveSelection"));
    }

    public int GetNumberOfMotors()
    {
        return CheckForNull(SerializationHelperCommons.RestoreInt(_axis, "NumberOfMotors"));
    }

    public SZDouble GetMaxLoadDistribution()
    {
        return CheckForNull(SerializationHelperCommons.RestoreSZDouble(_axis, "MaxLoadDistribution"));
    }

    /// <summary>
    /// Outside a gantry this returns 50 without reading the graph. Inside a gantry the value is
    /// read from the parent group, not the axis.
    /// </summary>
    public SZDouble GetLoadDistributionOfAsymmetricPayload()
    {
        var parent = ((IReadOnlyGroup)_axis).GetParent();
        var isGantry = parent.IsGantryGroup();

        return !isGantry
            ? new SZDouble(50.0)
            : CheckForNull(SerializationHelperCommons.RestoreSZDouble(parent, "LoadDistributionOfAsymmetricPayload"));
    }

    /// <summary>
    /// Tension torque is stored on the main/sub parent group. For any other parent it is reported
    /// as 0.
    /// </summary>
    public SZDouble GetTensionTorque()
    {
        var parent = ((IReadOnlyGroup)_axis).GetParent();
        var isMainSub = parent.IsMainSubGroup();

        return !isMainSub
            ? new SZDouble(0.0)
            : CheckForNull(SerializationHelperCommons.RestoreSZDouble(parent, "TensionTorque"));
    }

    /// <summary>
    /// Drivetrain and symmetric-load shares are fixed at 1.0 and 0.5. The asymmetric payload is
    /// stored on a percent scale and converted to a fraction, so a stored 30 becomes 0.3.
    /// </summary>
    public GantrySettings GetGantrySettings()
    {
        if (!IsGantry())
        {
            return GantrySettings.Disabled;
        }

        return new GantrySettings
        {
            LoadDistributionOfDrivetrainSpecificValues = 1.0,
            LoadDistributionOfSymmetricLoad = 0.5,
            LoadDistributionOfAsymmetricPayload = GetLoadDistributionOfAsymmetricPayload().Value / 100
        };
    }

    /// <summary>
    /// When selected, creates a gantry group under the axis's current parent and lets the gantry
    /// manipulator build the structure around the axis. When deselected, it looks up the existing
    /// gantry group by the parent's id and removes that structure.
    /// </summary>
    public void SetGantrySelection(bool isGantrySelected, SZDouble loadDistributionOfAsymmetricPayload)
    {
        var command = new SizerCommand("Sizer_ID_Command_ChangedGantrySelection", graphAccessor =>
        {
            IExtensibleGroup axisWriter = graphAccessor.GetWriter(_axis);

            if (isGantrySelected)
            {
                var axisParentWriter = graphAccessor.GetWriter(((IReadOnlyGroup)_axis).GetParent());
                // The factory receives the write version info from this same accessor.
                var writeVersionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);
                var gantryGroupFactory = new GantryGroupFactory(_tstServices, writeVersionInfo);
                var gantryGroup = gantryGroupFactory.CreateGroup(axisParentWriter, "Sizer_ID_Gantry");
                _gantryStructureManipulator.CreateGroupStructure(graphAccessor, gantryGroup, axisWriter);
                // The payload share is stored only after the manipulator has built the structure,
                // and it goes on the new gantry group rather than on the axis.
                gantryGroup.StoreSZDouble("LoadDistributionOfAsymmetricPayload", loadDistributionOfAsymmetricPayload);
            }
            else
            {
                // GetGantryGroupId reads the parent through the field _axis, not through a writer,
                // so it sees the parent the axis has when the command runs.
                var gantryExtensibleGroup = graphAccessor.GetExtensibleGroup(GetGantryGroupId());
                _gantryStructureManipulator.RemoveGroupStructure(graphAccessor, gantryExtensibleGroup, axisWriter);
            }
            // Runs after either branch, inside the command, so listeners are told about both
            // creation and removal.
            _graphChangeDispatcher.Dispatch(new LoadDistributionChanged(graphAccessor, _axis));
        });
        // The lambda does nothing until Execute runs it with the command's graph accessor.
        command.Execute();
    }


    /// <summary>
    /// Like the asymmetric payload getter, but for main/sub parents. It defaults to 50 when the
    /// parent is not a main/sub group.
    /// </summary>
    public SZDouble GetLoadDistributionOfMovingLoad()
    {
        var parent = ((IReadOnlyGroup)_axis).GetParent();
        var isMainSub = parent.IsMainSubGroup();

        return !isMainSub
            ? new SZDouble(50.0)
            : CheckForNull(SerializationHelperCommons.RestoreSZDouble(parent, "LoadDistributionOfMovingLoad"));
    }

    /// <summary>
    /// Uses one sub-drive system and a drivetrain share of 1. The moving-load percentage becomes a
    /// fraction (for example 40 becomes 0.4), while tension torque is passed through unchanged.
    /// </summary>
    public MainSubSettings GetMainSubSettings()
    {
        if (!IsMainSub())
        {
            return MainSubSettings.Disabled;
        }

        return new MainSubSettings
        {
            NumberOfSubDriveSystems = 1,
            LoadDistributionOfDrivetrainSpecificValues = 1,
            LoadDistributionOfMovingLoad = GetLoadDistributionOfMovingLoad().Value / 100,
            TensionTorque = GetTensionTorque().Value
        };
    }
    
    /// <summary>
    /// Combines both settings. A side whose group does not apply comes back as its Disabled value.
    /// </summary>
    public Shared.Load.DomainModel.LoadDistribution GetLoadDistribution()
    {
        return new Shared.Load.DomainModel.LoadDistribution
        {
             GantrySettings =  GetGantrySettings(),
             MainSubSettings = GetMainSubSettings()
        };
    }

    /// <summary>
    /// Mirrors SetGantrySelection for main/sub groups. Both the moving-load share and the tension
    /// torque are stored on the newly created group.
    /// </summary>
    public void SetMainSubSelection(bool isMainSubSelected, SZDouble loadDistributionOfMovingLoad, SZDouble tensionTorque)
    {
        var command = new SizerCommand("Sizer_ID_Command_ChangedMainSubSelection", graphAccessor =>
        {
            IExtensibleGroup axisWriter = graphAccessor.GetWriter(_axis);

            if (isMainSubSelected)
            {
                var axisParentWriter = graphAccessor.GetWriter(((IReadOnlyGroup)_axis).GetParent());
                var writeVersionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graphAccessor);
                var mainSubGroupFactory = new MainSubGroupFactory(_tstServices, writeVersionInfo);
                var mainSubGroup = mainSubGroupFactory.CreateGroup(axisParentWriter, "Sizer_ID_MainSub");
                _mainSubStructureManipulator.CreateGroupStructure(graphAccessor, mainSubGroup, axisWriter);
                mainSubGroup.StoreSZDouble("LoadDistributionOfMovingLoad", loadDistributionOfMovingLoad);
                mainSubGroup.StoreSZDouble("TensionTorque", tensionTorque);
            }
            else
            {
                var gantryExtensibleGroup = graphAccessor.GetExtensibleGroup(GetMainSubGroupId());
                _mainSubStructureManipulator.RemoveGroupStructure(graphAccessor, gantryExtensibleGroup, axisWriter);
            }
            _graphChangeDispatcher.Dispatch(new LoadDistributionChanged(graphAccessor, _axis));
        });
        command.Execute();
    }
    
    /// <summary>
    /// Stores all three values in one command, so the later group-drive getters find every key they
    /// need.
    /// </summary>
    public void SetGroupDriveSelection(bool isGroupDriveSelected, int numberOfMotors, SZDouble maxLoadDistribution)
    {
        var command = new SizerCommand("ID_Command_ChangedGroupDriveSelection", graphAccessor =>
        {
            IExtensibleGroup axisWriter = graphAccessor.GetWriter(_axis);
            axisWriter.StoreBool("GroupDriveSelection", isGroupDriveSelected);
            axisWriter.StoreInt("NumberOfMotors", numberOfMotors);
            axisWriter.StoreSZDouble("MaxLoadDistribution", maxLoadDistribution);
        });
        command.Execute();
    }

    /// <summary>
    /// The motor count and the maximum load share are written together in one command.
    /// </summary>
    public void SetNumberOfMotors(int numberOfMotors, SZDouble maxLoadDistribution)
    {
        var command = new SizerCommand("ID_Command_ChangedNumberOfMotors", graphAccessor =>
        {
            IExtensibleGroup axisWriter = graphAccessor.GetWriter(_axis);
            axisWriter.StoreInt("NumberOfMotors", numberOfMotors);
            axisWriter.StoreSZDouble("MaxLoadDistribution", maxLoadDistribution);
        });
        command.Execute();
    }

    public void SetMaxLoadDistribution(SZDouble maxLoadDistribution)
    {
        var command = new SizerCommand("ID_Command_ChangedLoadDistribution", graphAccessor =>
        {
            IExtensibleGroup axisWriter = graphAccessor.GetWriter(_axis);
            axisWriter.StoreSZDouble("MaxLoadDistribution", maxLoadDistribution);
        });
        command.Execute();
    }

    public void SetLoadDistributionOfMovingLoad(SZDouble loadDistributionOfMovingLoad)
    {
        var command = new SizerCommand("Sizer_ID_Command_ChangedLoadDistributionOfMovingLoad", graphAccessor =>
        {
            // The parent's kind is checked inside the command through its writer. If the parent is
            // not a main/sub group, the lambda returns and nothing is stored.
            IGroup parentWriter = graphAccessor.GetWriter(((IReadOnlyGroup)_axis).GetParent());
            var isMainSub = ((IReadOnlyGroup)parentWriter).IsMainSubGroup();

            if (!isMainSub)
            {
                return;
            }

            parentWriter.StoreSZDouble("LoadDistributionOfMovingLoad", loadDistributionOfMovingLoad);
        });
        command.Execute();
    }

    public void SetTensionTorque(SZDouble tensionTorque)
    {
        var command = new SizerCommand("Sizer_ID_Command_ChangedTensionTorque", graphAccessor =>
        {
            // Same guard as for the moving-load share: the value is written only when the parent
            // is a main/sub group.
            IGroup parentWriter = graphAccessor.GetWriter(((IReadOnlyGroup)_axis).GetParent());
            var isMainSub = ((IReadOnlyGroup)parentWriter).IsMainSubGroup();

            if (!isMainSub)
            {
                return;
            }

            parentWriter.StoreSZDouble("TensionTorque", tensionTorque);
        });
        command.Execute();
    }

    public void SetLoadDistributionOfAsymmetricPayload(SZDouble loadDistributionOfAsymmetricPayload)
    {
        var command = new SizerCommand("Sizer_ID_Command_ChangedLoadDistributionOfAsymmetricPayload", graphAccessor =>
        {
            // Writes the payload share only when the parent is a gantry group. Otherwise the
            // command runs without changing anything.
            IGroup parentWriter = graphAccessor.GetWriter(((IReadOnlyGroup)_axis).GetParent());
            var isGantry = ((IReadOnlyGroup)parentWriter).IsGantryGroup();

            if (!isGantry)
            {
                return;
            }

            parentWriter.StoreSZDouble("LoadDistributionOfAsymmetricPayload", loadDistributionOfAsymmetricPayload);
        });
        command.Execute();
    }

    public string GetGantryGroupId()
    {
        // Uses null-conditional access, so a missing parent gives an empty string instead of an
        // exception.
        var isGantry = ((IReadOnlyGroup)_axis).GetParent()?.IsGantryGroup();
        return isGantry == true ? ((IReadOnlyGroup)_axis).GetParent()!.Id : string.Empty;
    }

    public string GetGroupName()
    {
        // Returns the parent's name only when the parent is a gantry or main/sub group.
        var isGantry = ((IReadOnlyGroup)_axis).GetParent()?.IsGantryGroup();
        var isMainSub = ((IReadOnlyGroup)_axis).GetParent()?.IsMainSubGroup();
        return isGantry == true || isMainSub == true ? ((IReadOnlyGroup)_axis).GetParent()!.GetName() : string.Empty;
    }
    
    public bool IsFollowingOrSubAxis()
    {
        // Missing flags are read as false. An axis in a gantry with no stored IsLeadingAxis
        // therefore counts as a following axis.
        var isLeadingAxis = SerializationHelperCommons.RestoreBool(_axis, "IsLeadingAxis");
        var isMainAxis = SerializationHelperCommons.RestoreBool(_axis, "IsMainAxis");
        return (IsGantry() && !isLeadingAxis.GetValueOrDefault()) || (IsMainSub() && !isMainAxis.GetValueOrDefault());
    }

    public string GetMainSubGroupId()
    {
        // Returns the parent's id only when the parent is a main/sub group. SetMainSubSelection
        // uses this id when removing the structure.
        var isMainSub = ((IReadOnlyGroup)_axis).GetParent()?.IsMainSubGroup();
        return isMainSub == true ? ((IReadOnlyGroup)_axis).GetParent()!.Id : string.Empty;
    }
}
