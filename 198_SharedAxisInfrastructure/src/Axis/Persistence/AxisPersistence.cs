/*
 * Writes axis group properties through IPropertyPersistence and inherits the read side from
 * ReadOnlyAxisPersistence. The base and this class each read persistenceAccessor.Current once, in
 * the constructor, so both use the instance current at that moment. The string keys written here
 * must match those the reader uses, such as Name and ControlMode.
 */
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Siemens.Sizer.Significance;


namespace Shared.Axis.Infrastructure.Axis.Persistence;

public sealed class AxisPersistence : ReadOnlyAxisPersistence, IAxisPersistence
{
    private IPropertyPersistence PropertyPersistence { get; }

    public AxisPersistence(IPersistenceAccessor persistenceAccessor)
        : base(persistenceAccessor.Current)
    {
        PropertyPersistence = persistenceAccessor.Current;
    }

    public void SetName(SizerGroup axis, string axisName)
    {
        PropertyPersistence.WriteString(axis, "Name", axisName);
    }

    /// <summary>
    /// Writes load distribution defaults in this order: group drive off, one motor, maximum load
    /// distribution 100, then ControlMode.None.
    /// </summary>
    public void SetAxisDefaults(SizerGroup sizerAxis)
    {
        SetGroupDriveSelection(sizerAxis, false);
        SetNumberOfMotorsForGroupDrive(sizerAxis, 1);
        SetMaxLoadDistributionForGroupDrive(sizerAxis, new SZDouble(100));
        SetControlMode(sizerAxis, ControlMode.None);
    }

    public void SetGroupDriveSelection(SizerGroup sizerAxis, bool groupDriveSelection)
    {
        PropertyPersistence.WriteBool(sizerAxis, "GroupDriveSelection", groupDriveSelection);
    }

    public void SetNumberOfMotorsForGroupDrive(SizerGroup sizerAxis, int numberOfMotorsForGroupDrive)
    {
        PropertyPersistence.WriteInt(sizerAxis, "NumberOfMotors", numberOfMotorsForGroupDrive);
    }

    public void SetMaxLoadDistributionForGroupDrive(SizerGroup sizerAxis, SZDouble maxLoadDistributionForGroupDrive)
    {
        PropertyPersistence.WriteSZDouble(sizerAxis, "MaxLoadDistribution", maxLoadDistributionForGroupDrive);
    }

    public void SetControlMode(SizerGroup sizerAxis, ControlMode controlMode)
    {
        PropertyPersistence.WriteEnum<ControlMode>(sizerAxis, "ControlMode", controlMode);
    }
}
