/*
 * Supplies configuration context derived from the control modes of the axes assigned to one
 * control unit. UpdateContextWithUserInput loads the unit's data through the database adapter.
 * Depending on the unit's generation, it writes either the number of axis extensions needed or
 * whether a performance extension is needed. Equality, hashing and cloning use the unit id and the
 * axis list, and the adapter is shared rather than compared.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.FrequencyConverter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.CE.DomainServices.UpdateArticles;

public sealed class ConfigInput4AxisAssignment : IConfigInputFromController, ICloneable<IConfigInputFromController>, IEquatable<ConfigInput4AxisAssignment>
{
    private readonly IDBAdapterForControlElectronics _dbAdapter;
    /// <summary>
    /// Holds one entry per axis. A null entry adds to the axis count in
    /// GetNumberOfNecessaryAxisExtension but matches no mode in IsPerformanceExpansionNecessary.
    /// </summary>
    private readonly IReadOnlyList<ControlMode?> _axisInfos;
    private readonly int _controlUnitInternalId;

    public ConfigInput4AxisAssignment(IDBAdapterForControlElectronics dbAdapter, int controlUnitInternalId, IReadOnlyList<ControlMode?> axisInfos)
    {
        _dbAdapter = dbAdapter;
        _controlUnitInternalId = controlUnitInternalId;
        _axisInfos = axisInfos;
    }

    public IConfigInputFromController Clone()
    {
        return new ConfigInput4AxisAssignment(_dbAdapter, _controlUnitInternalId, _axisInfos.CloneEnumerable(x => x).ToArray());
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ConfigInput4AxisAssignment);
    }

    public bool Equals(ConfigInput4AxisAssignment? other)
    {
        return other is not null
            && _controlUnitInternalId == other._controlUnitInternalId
            && _axisInfos.SequenceEqualSafe(other._axisInfos);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(_controlUnitInternalId, _axisInfos.GetEnumerableHashCode());
    }

    /// <summary>
    /// Leaves the context untouched when it is null or when no data exists for the unit id.
    /// Otherwise it sets exactly one key and overwrites any earlier value.
    /// </summary>
    public void UpdateContextWithUserInput(Dictionary<string, object>? context)
    {
        if (context is null)
        {
            return;
        }

        var controlUnitData = _dbAdapter.GetControlUnitDataById(_controlUnitInternalId);

        if (controlUnitData is null)
        {
            return;
        }

        if (controlUnitData.Generation.IsGen3())
        {
            context[ConfigContextList.NumberOfNecessaryAxisExtension] = GetNumberOfNecessaryAxisExtension(controlUnitData);
        }
        else
        {
            context[ConfigContextList.PerformanceExtensionNecessary] = IsPerformanceExpansionNecessary(controlUnitData);
        }
    }

    private bool IsPerformanceExpansionNecessary(ControlUnitData cuData)
    {
        var numberOfUFAxes = _axisInfos.Count(x => x is ControlMode.V_f);
        var numberOfVectorAxes = _axisInfos.Count(x => x is ControlMode.Vector or ControlMode.Vector_FW64);
        var numberOfServoAxes = _axisInfos.Count(x => x is ControlMode.Servo);

        // The limits are nullable, and a null limit makes its comparison false, so a null limit
        // never triggers the extension here.
        if (numberOfUFAxes > cuData.MaxAxesWithoutPerformanceExtensionUf
         || numberOfVectorAxes > cuData.MaxAxesWithoutPerformanceExtensionVector
         || numberOfServoAxes > cuData.MaxAxesWithoutPerformanceExtensionServo)
        {
            return true;
        }

        // Vector and servo axes count double, and the sum is checked against the V/f limit. For
        // example, 2 V/f, 1 vector and 1 servo axis give 2 + 2 + 2 = 6, which needs the extension
        // if the V/f limit is 4.
        var totalAxes = numberOfUFAxes + numberOfVectorAxes * 2 + numberOfServoAxes * 2;

        if (totalAxes > cuData.MaxAxesWithoutPerformanceExtensionUf)
        {
            return true;
        }

        return false;
    }

    private int GetNumberOfNecessaryAxisExtension(ControlUnitData cuData)
    {
        // Uses the largest of the three limits, with null counted as 0. For example, 5 axes with
        // limits 4, 2 and 3 give a max of 4 and 5 - 4 = 1 extension, and fewer axes than the limit
        // yield 0.
        var max = new[]
        {
            cuData.MaxAxesWithoutPerformanceExtensionUf ?? 0,
            cuData.MaxAxesWithoutPerformanceExtensionVector ?? 0,
            cuData.MaxAxesWithoutPerformanceExtensionServo ?? 0,
        }.Max();

        return Math.Max(0, _axisInfos.Count - max);
    }
}
