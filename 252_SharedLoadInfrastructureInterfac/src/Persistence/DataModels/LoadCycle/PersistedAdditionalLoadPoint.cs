/*
 * Persists one additional load point: its speed and its base-load and overload torque and power,
 * each held as a nullable pinnable double that carries its own limits, display significance and
 * validation range, plus a validity flag and an index. The parameterless constructor fills every
 * one of these entries, so a new point starts with no values but already knows its allowed ranges.
 * All properties are init-only, so a changed point is made as a new record, for example with a
 * `with` expression.
 */
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;

public record PersistedAdditionalLoadPoint
{
    public PersistedNullablePinnableDouble LoadSpeed
    {
        get;
        init;
    }

    public PersistedNullablePinnableDouble BaseLoadTorque
    {
        get;
        init;
    }

    public PersistedNullablePinnableDouble OverloadTorque
    {
        get;
        init;
    }

    public PersistedNullablePinnableDouble BaseLoadPower
    {
        get;
        init;
    }

    public PersistedNullablePinnableDouble OverloadPower
    {
        get;
        init;
    }

    public bool IsValid
    {
        get;
        init;
    }

    public int Index
    {
        get;
        init;
    }

    public PersistedAdditionalLoadPoint()
    {
        // Each entry states its range twice, on the entry itself and on its ValidationProperty;
        // both pairs are set to the same numbers here, so a change to one pair should be made to
        // the other as well.
        LoadSpeed = new PersistedNullablePinnableDouble {
            MinValue = 0.012,
            MaxValue = 60000,
            Value = null,
            IsEditable = true,
            IsPinVisible = false,
            IsValid = true,
            IsEdited = false,
            Significance = 3,
            ValidationProperty = new PersistedCalculationValidationProperty {
                MinValue = 0.012,
                MaxValue = 60000
            }
        };
        BaseLoadTorque = new PersistedNullablePinnableDouble {
            MinValue = 0,
            MaxValue = 999999.9,
            Value = null,
            IsEditable = true,
            IsPinVisible = false,
            IsValid = true,
            IsEdited = false,
            Significance = 3,
            ValidationProperty = new PersistedCalculationValidationProperty {
                MinValue = 0,
                MaxValue = 999999.9
            }
        };
        // The overload minimum is 1e-07 rather than the 0 used for base-load torque, so an
        // overload value of 0 lies outside its range while a base load of 0 lies inside it.
        OverloadTorque = new PersistedNullablePinnableDouble {
            MinValue = 1e-07,
            MaxValue = 999999.9,
            Value = null,
            IsEditable = true,
            IsPinVisible = false,
            IsValid = true,
            IsEdited = false,
            Significance = 3,
            ValidationProperty = new PersistedCalculationValidationProperty {
                MinValue = 1e-07,
                MaxValue = 999999.9
            }
        };
        // Power entries are capped at 9999, far below the 999999.9 cap on the torque entries.
        BaseLoadPower = new PersistedNullablePinnableDouble {
            MinValue = 0,
            MaxValue = 9999,
            Value = null,
            IsEditable = true,
            IsPinVisible = false,
            IsValid = true,
            IsEdited = false,
            Significance = 3,
            ValidationProperty = new PersistedCalculationValidationProperty {
                MinValue = 0,
                MaxValue = 9999
            }
        };
        OverloadPower = new PersistedNullablePinnableDouble {
            MinValue = 1e-07,
            MaxValue = 9999,
            Value = null,
            IsEditable = true,
            IsPinVisible = false,
            IsValid = true,
            IsEdited = false,
            Significance = 3,
            ValidationProperty = new PersistedCalculationValidationProperty {
                MinValue = 1e-07,
                MaxValue = 9999
            }
        };
        // The point starts out valid even though every value above is still null.
        IsValid = true;
    }
}
