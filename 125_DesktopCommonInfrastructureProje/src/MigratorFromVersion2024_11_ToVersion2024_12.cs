namespace Desktop.Common.Infrastructure.ProjectMigration;

using System.Linq;
using Desktop.Axis.PlugIn.Types;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainModel.Enums;

/// <summary>
/// Behandelt alle Datenmigrationen für den Schritt von Version 2024.11 zu 2024.12.
/// </summary>
public sealed class MigratorFromVersion2024_11_ToVersion2024_12 : IMigrationStep
{
    private const string MotorGraphPropertyName_RequiredEnergyEfficiency = "RequiredEnergyEfficiency";
    
    /// <summary>
    /// Führt die Datenmigration für das Update im Graphen aus.
    /// </summary>
    /// <param name="graph">Der Graph.</param>
    public void DoMigration(IGraph graph)
    {
        Precondition.IsNotNull(graph, nameof(graph));
        MigrateMotorDimSpecRequiredEnergyEfficiency(graph);
    }

    private static void MigrateMotorDimSpecRequiredEnergyEfficiency(IGraph graph)
    {
        foreach (IExtensibleGroup axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
        {
            IDevice? motor = axis.GetDevices().FirstOrDefault(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
            if (motor != null)
            {
                EfficiencyClass? energyEfficiency = SerializationHelperCommons.RestoreEnum<EfficiencyClass>(motor, MotorGraphPropertyName_RequiredEnergyEfficiency);

                // Only None (not applicable) is remapped to Any. Any other stored value, and a missing
                // value, stays as it is.
                if (energyEfficiency == EfficiencyClass.None)
                {
                    SerializationHelperCommons.StoreEnum(motor, MotorGraphPropertyName_RequiredEnergyEfficiency, EfficiencyClass.Any);
                }
            }
        }
    }

    /// <summary>
    /// Finalisiert die Datenmigration für das Update im Graphen aus.
    /// </summary>
    /// <param name="graph">Der Graph.</param>
    public void DoFinalizeMigration(IGraph graph)
    {
    }
}
