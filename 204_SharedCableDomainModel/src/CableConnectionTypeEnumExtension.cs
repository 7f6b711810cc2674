/*
 * Classifies a CableConnectionType with three yes/no checks. Each check is a switch that returns
 * false for any value it does not name. The sets nest: the two direct measurement systems are a
 * subset of the pre-selection types, and those are a subset of the selection types, which add
 * Power.
 */
using Shared.Common.DomainModel;

namespace Shared.Cable.DomainModel;

public static class CableConnectionTypeEnumExtension {
    /// <summary>
    /// Only DirectMeasurementSystem1 and DirectMeasurementSystem2 return true.
    /// </summary>
    public static bool IsDirectMeasuringSystem(this CableConnectionType segmentation) {
        return segmentation switch {
            CableConnectionType.DirectMeasurementSystem1 or CableConnectionType.DirectMeasurementSystem2 => true,
            _ => false,
        };
    }

    public static bool HasCablePreSelection(this CableConnectionType segmentation) {
        return segmentation switch {
            CableConnectionType.Signal or CableConnectionType.Temperature or CableConnectionType.DirectMeasurementSystem1 or CableConnectionType.DirectMeasurementSystem2  => true,
            _ => false,
        };
    }

    /// <summary>
    /// Power is the only value that has cable selection without cable pre-selection.
    /// </summary>
    public static bool HasCableSelection(this CableConnectionType segmentation) {
        return segmentation switch {
            CableConnectionType.Power or CableConnectionType.Signal or CableConnectionType.Temperature or CableConnectionType.DirectMeasurementSystem1 or CableConnectionType.DirectMeasurementSystem2 => true,
            _ => false,
        };
    }
}
