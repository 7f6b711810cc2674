/*
 * Describes which motor modules sit in the two expansion slots of a combi assignment. The
 * dictionary maps axis ids to slot types. Entries for Expansion1 and Expansion2 are resolved
 * through the project to their axis and motor module, entries of any other slot type are ignored,
 * and the results are packed into one ExpansionMotorModuleDataInput.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.MotorModule;

public class ExpansionMotorModuleDataFactory(IReadOnlyProject project): IExpansionMotorModuleDataFactory
{
    private readonly IReadOnlyProject _project = project;
    public ExpansionMotorModuleDataInput CreateExpansionMotorModuleDataInput(Dictionary<string, CombiSlotType>? combiAssignedAxisInfo)
    {
        // A null map yields the shared Empty input. An empty map instead falls through and builds
        // an input with null types and empty strings.
        if (combiAssignedAxisInfo == null)
        {
            return ExpansionMotorModuleDataInput.Empty;
        }

        MotorModuleType? extendedMoMoType = null;
        // The strings start as empty rather than null, so an unmatched slot reports empty strings,
        // while a failed device lookup further down can still leave null.
        string? extendedAxisId = string.Empty;
        string? extendedMotorModuleType = string.Empty;
        
        MotorModuleType? extendedMoMoType2 = null;
        string? extendedAxisId2 = string.Empty;
        string? extendedMotorModuleType2 = string.Empty;
        
        foreach (KeyValuePair<string, CombiSlotType> info in combiAssignedAxisInfo)
        {
            if (info.Value == CombiSlotType.Expansion1)
            {
                var axis = _project.GetAxis(info.Key);
                var motorModule = axis?.GetMotorModule();
                // This is assigned before the null check, so an axis without a motor module still
                // reports the order number from its original motor module info. If several entries
                // share a slot type, the entry enumerated last overwrites the order number.
                extendedMotorModuleType = motorModule?.GetSelectedBaseTypeOrderNumber() ?? axis?.GetOriginalMotorModuleInfo()?.OrderNumber;
                if (motorModule == null)
                {
                    continue;
                }

                extendedMoMoType = motorModule.MotorModuleType;
                
                var connectedDeviceId = motorModule.GetConnectedDmmDeviceId();
                
                if (!string.IsNullOrWhiteSpace(connectedDeviceId))
                {
                    // This reports the axis that owns the device connected to this motor module,
                    // not the slot's own axis. The null-conditional gives null when no axis is
                    // found for that device.
                    extendedAxisId = _project.GetAxisByDevice(connectedDeviceId)?.Id;
                }
            }
            
            if (info.Value == CombiSlotType.Expansion2)
            {
                var axis = _project.GetAxis(info.Key);
                var motorModule = axis?.GetMotorModule();
                extendedMotorModuleType2 = motorModule?.GetSelectedBaseTypeOrderNumber() ?? axis?.GetOriginalMotorModuleInfo()?.OrderNumber;
                if (motorModule == null)
                {
                    continue;
                }

                extendedMoMoType2 = motorModule.MotorModuleType;
                
                var connectedDeviceId = motorModule.GetConnectedDmmDeviceId();
                if (!string.IsNullOrWhiteSpace(connectedDeviceId))
                {
                    extendedAxisId2 = _project.GetAxisByDevice(connectedDeviceId)?.Id;
                }
            }
        }

        return new ExpansionMotorModuleDataInput(extendedMoMoType, extendedMoMoType2, extendedAxisId, extendedAxisId2, extendedMotorModuleType, extendedMotorModuleType2);
    }
}
