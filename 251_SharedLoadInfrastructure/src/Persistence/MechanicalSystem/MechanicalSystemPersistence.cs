/*
 * Stores the settings of one mechanical system in the project's property store, adding write
 * methods to ReadOnlyMechanicalSystemPersistence. Each setter calls IPropertyPersistence directly
 * with the SizerMechanicalSystem and a fixed property name. That name is the same one the matching
 * getter in the base class reads from. The two general-inertia setters take the property name from
 * the caller instead. Only the base mechanism name is written as a string; all other values go
 * through WriteObject.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Persistence.MechanicalSystem;

public class MechanicalSystemPersistence : ReadOnlyMechanicalSystemPersistence, IMechanicalSystemPersistence
{
    private IPropertyPersistence PropertyPersistence { get; }
    /// <summary>
    /// Current is read once; the same object is passed to the base for reads and kept in this
    /// class's own PropertyPersistence for writes.
    /// </summary>
    public MechanicalSystemPersistence(IPersistenceAccessor persistenceAccessor) : base(persistenceAccessor.Current)
    {
        PropertyPersistence = persistenceAccessor.Current;
    }

    /// <summary>
    /// Written from an IList, while GetParameterValues reads the same name back as a
    /// List&lt;PersistedProjectParameterValue&gt;.
    /// </summary>
    public void SetParameterValues(SizerMechanicalSystem sizerMechanicalSystem, IList<PersistedProjectParameterValue> parameterValues)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "MechParameterValues", parameterValues);
    }

    public void SetSelectorValues(SizerMechanicalSystem sizerMechanicalSystem, Dictionary<string, string> selectorValues)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "MechSelectorValues", selectorValues);
    }

    public void SetUnitValues(SizerMechanicalSystem sizerMechanicalSystem, Dictionary<string, PersistedUnitId> unitValues)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "MechUnitValues", unitValues);
    }

    public void SetObjectEditorData(SizerMechanicalSystem sizerMechanicalSystem, IList<PersistedObjectData> objectEditorData)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "ObjectEditorData", objectEditorData);
    }

    public void SetObjectEditorUnits(SizerMechanicalSystem sizerMechanicalSystem, PersistedObjectEditorUnits objectEditorUnits)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "ObjectEditorUnits", objectEditorUnits);
    }

    /// <summary>
    /// keyOfData is used as the property name itself, so a later GetGeneralInertiaData call must
    /// pass the same key to reach this list. Different keys keep several inertia lists apart on one
    /// system.
    /// </summary>
    public void SetGeneralInertiaData(SizerMechanicalSystem sizerMechanicalSystem, string keyOfData, IList<PersistedGeneralInertiaData> generalInertiaData)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, keyOfData, generalInertiaData);
    }

    /// <summary>
    /// keyOfUnits works the same way and must match the key given to GetGeneralInertiaEditorUnits.
    /// </summary>
    public void SetGeneralInertiaEditorUnits(SizerMechanicalSystem sizerMechanicalSystem, string keyOfUnits, PersistedGeneralInertiaEditorUnits generalInertiaEditorUnits)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, keyOfUnits, generalInertiaEditorUnits);
    }

    public void SetRadialForceData(SizerMechanicalSystem sizerMechanicalSystem, PersistedExternalRadialForceData radialForceData)
    {
        // The property name spells Radialforce with a lowercase f, and the getter uses the same
        // spelling, so both must change together.
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "ExtendedCheckRadialforceData", radialForceData);
    }

    public void SetRadialForceUnits(SizerMechanicalSystem sizerMechanicalSystem, PersistedExternalRadialForceUnits radialForceUnits)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "ExtendedCheckRadialforceUnits", radialForceUnits);
    }

    /// <summary>
    /// Shares the MechSysDefinitionName name with the load-cycle setter, but the value is stored
    /// against the mechanical system.
    /// </summary>
    public void SetBaseMechName(SizerMechanicalSystem sizerMechanicalSystem, string mechName)
    {
        PropertyPersistence.WriteString(sizerMechanicalSystem, "MechSysDefinitionName", mechName);
    }

    public void SetGearValues(SizerMechanicalSystem sizerMechanicalSystem, IList<PersistedProjectGearParameterValues> gearValues)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "MechGearValues", gearValues);
    }

    public void SetGearUserUnits(SizerMechanicalSystem sizerMechanicalSystem, IList<PersistedProjectGearUnit> gearUserUnits)
    {
        PropertyPersistence.WriteObject(sizerMechanicalSystem, "MechGearUserUnits", gearUserUnits);
    }
}
