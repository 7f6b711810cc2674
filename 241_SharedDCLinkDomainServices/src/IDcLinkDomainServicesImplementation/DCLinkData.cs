/*
 * Holds the DC-link dimensioning results that a line module consumes: the assigned axes,
 * calculated power and capacitance totals, per-axis capacitances, the power suitability result,
 * motor module constructions and capacitor modules. Getters hand out the stored values directly.
 * Clone copies or clones each part. Equals and GetHashCode compare the stored fields value by
 * value, not by reference.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.DCLink.DomainModel;

namespace Shared.DCLink.DomainServices.IDcLinkDomainServicesImplementation;

public class DCLinkData : EqualityComparerBase<DCLinkData>, IDclinkDataForLineModule, ICloneable<IDclinkDataForLineModule>
{
    private readonly IDcLinkDimSpecProviderForLineModule _dimSpecProvider;
    private readonly IEnumerable<string> _assignedAxisIds;
    private readonly CalculatedPowerValues _calculatedPowerValues;
    private readonly CalculatedTotalCapacitanceValues _calculatedTotalCapacitanceValues;
    /// <summary>
    /// Per-axis capacitance, keyed by axis id.
    /// </summary>
    private readonly Dictionary<string, double> _capacitancesByAxis;
    private readonly ValidationResult _dcLinkPowerSuitability;
    /// <summary>
    /// Order matters for this array when instances are compared.
    /// </summary>
    private readonly TypeOfConstruction[] _motorModuleConstructions;
    /// <summary>
    /// Compared without regard to order, and may be null after cloning from an instance whose list
    /// was null.
    /// </summary>
    private readonly IEnumerable<string> _capacitorModules;


    public DCLinkData(IDcLinkDimSpecProviderForLineModule dimSpecProvider,
                      IEnumerable<string> assignedAxisIds, 
                      CalculatedPowerValues calculatedPowerValues,
                      CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues,
                      Dictionary<string, double> capacitancesByAxis,
                      ValidationResult dcLinkPowerSuitability,
                      TypeOfConstruction[] motorModuleConstructions,
                      IEnumerable<string> capacitorModules)
    {

        _dimSpecProvider = dimSpecProvider;
        // Copies the axis ids, so later changes to the caller's collection do not reach this
        // object.
        _assignedAxisIds = new List<string>(assignedAxisIds);
        _calculatedPowerValues = calculatedPowerValues;
        _calculatedTotalCapacitanceValues = calculatedTotalCapacitanceValues;
        // Copies the dictionary for the same reason. The remaining arguments are kept as the same
        // references.
        _capacitancesByAxis = new Dictionary<string, double>(capacitancesByAxis);
        _dcLinkPowerSuitability = dcLinkPowerSuitability;
        _motorModuleConstructions = motorModuleConstructions;
        _capacitorModules = capacitorModules;
    }
     
    /// <summary>
    /// Returns the internal list itself, not a copy.
    /// </summary>
    public IEnumerable<string> GetAssignedAxisIds()
    {
        return _assignedAxisIds;
    }

    /// <summary>
    /// Returns the internal dictionary itself, so changes a caller makes to it alter this instance
    /// and its equality and hash.
    /// </summary>
    public Dictionary<string, double> GetCapacitancesByAxis()
    {
        return _capacitancesByAxis;
    }

    /// <summary>
    /// Only an Ok suitability result yields requirements. Any other result returns null before the
    /// power values are read.
    /// </summary>
    public PowerRequirementsOnDcLink? GetPowerRequirementsOnDcLink()
    {
        if (_dcLinkPowerSuitability != ValidationResult.Ok)
        {
            return null;
        }

        var totalPowers = _calculatedPowerValues.GetTotalPowers();

        // Built from the first and second items of GetTotalPowers plus the regenerative continuous
        // and maximum powers.
        var powerRequirementsOnDcLink = new PowerRequirementsOnDcLink(totalPowers.Item1, totalPowers.Item2, _calculatedPowerValues.RegenerativeContinuousPower, _calculatedPowerValues.RegenerativeMaxPower);

        return powerRequirementsOnDcLink;
    }

    public IDcLinkDimSpecProviderForLineModule GetDimSpecProvider()
    {
        return _dimSpecProvider;
    }

    /// <summary>
    /// A new object is built from the stored totals on every call, so this method does not return
    /// null.
    /// </summary>
    public DeviceCapacitancesOnDcLink? GetDeviceCapacitancesOnDcLink()
    {
        var deviceCapacitancesOnDcLink = new DeviceCapacitancesOnDcLink(_calculatedTotalCapacitanceValues.TotalMotorModuleCapacitance, _calculatedTotalCapacitanceValues.TotalLineModuleCapacitance, _calculatedTotalCapacitanceValues.TotalBrakingModuleCapacitance);

        return deviceCapacitancesOnDcLink;
    }

    public TypeOfConstruction[] GetMotorModuleConstructions()
    {
        return _motorModuleConstructions;
    }

    public IEnumerable<string>? GetCapacitorModules()
    {
        return _capacitorModules;
    }

    /// <summary>
    /// The provider, power values and capacitance values are cloned and the construction array is
    /// copied. The axis ids and dictionary are passed as they stand, but the constructor copies
    /// them anyway.
    /// </summary>
    public IDclinkDataForLineModule Clone()
    {
        return new DCLinkData(_dimSpecProvider.CloneSafe(),
                              this._assignedAxisIds,
                              _calculatedPowerValues.CloneSafe(),
                              _calculatedTotalCapacitanceValues.CloneSafe(),
                              this._capacitancesByAxis,
                              _dcLinkPowerSuitability,
                              _motorModuleConstructions.CloneValueArray(),
                              _capacitorModules != null ? new List<string>(_capacitorModules) : null
                              );
    }

    public override bool Equals(object? obj)
    {
        // Any object that is not a DCLinkData, including null, is unequal.
        if (obj is not DCLinkData toCompare)
        {
            return false;
        }

        if (ReferenceEquals(this, toCompare))
        {
            return true;
        }

        // The provider is compared with its own Equals through the default comparer.
        if (!EqualityComparer<IDcLinkDimSpecProviderForLineModule>.Default.Equals(this._dimSpecProvider, toCompare._dimSpecProvider))
        {
            return false;
        }

        // Axis ids must hold the same elements in any order.
        if (!this._assignedAxisIds.SequenceEqualsSafeOrderNoMatters(toCompare._assignedAxisIds))
        {
            return false;
        }

        if (!this._calculatedPowerValues.ObjectsEqual(toCompare._calculatedPowerValues))
        {
            return false;
        }


        if (!this._calculatedTotalCapacitanceValues.ObjectsEqual(toCompare._calculatedTotalCapacitanceValues))
        {
            return false;
        }


        if (!this._capacitancesByAxis.DictionariesEqual(toCompare._capacitancesByAxis))
        {
            return false;
        }


        if (!this._dcLinkPowerSuitability.ObjectsEqual(toCompare._dcLinkPowerSuitability))
        {
            return false;
        }


        // Constructions must match element by element in the same order.
        if (!this._motorModuleConstructions.SequenceEqualSafe(toCompare._motorModuleConstructions))
        {
            return false;
        }

        // Capacitor modules are compared in any order, as the axis ids are.
        if (!this._capacitorModules.SequenceEqualsSafeOrderNoMatters(toCompare._capacitorModules))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Mixes the same eight fields that Equals compares, with each collection reduced to one hash
    /// before it is added.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(_dimSpecProvider);
        hashCode.Add(_assignedAxisIds.GetEnumerableHashCode());
        hashCode.Add(_calculatedPowerValues);
        hashCode.Add(_calculatedTotalCapacitanceValues);
        hashCode.Add(_capacitancesByAxis.GetEnumerableHashCode());
        hashCode.Add(_dcLinkPowerSuitability);
        hashCode.Add(_motorModuleConstructions.GetEnumerableHashCode());
        hashCode.Add(_capacitorModules.GetEnumerableHashCode());

        return hashCode.ToHashCode();
    }
}
