/*
 * Wraps an optional load characteristic and hands out a validated result on request, with equality
 * and hashing based only on the wrapped data. When the data is non-empty, Calculate validates a
 * clone of it rather than the held instance.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.DomainServices.LoadCharacteristic;

public sealed class LoadCharacteristicCalculator(LoadCharacteristicData? loadCharacteristic) : EqualityComparerBase<LoadCharacteristicCalculator>, ILoadCharacteristicCalculator
{
    private readonly LoadCharacteristicData? _loadCharacteristic = loadCharacteristic;

    public LoadCharacteristicData? Calculate()
    {
        // Null or empty data skips validation and comes back as the same held reference.
        if (_loadCharacteristic is { IsEmpty: false })
        {
            return LoadCharacteristicValidator.ValidateLoadCharacteristicData(_loadCharacteristic.Clone());
        }
        return _loadCharacteristic;
    }

    public ILoadCharacteristicCalculator Clone()
    {
        // The new calculator wraps the clone of the data, and null stays null.
        return new LoadCharacteristicCalculator(_loadCharacteristic?.Clone());
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as LoadCharacteristicCalculator);
    }

    public bool Equals(LoadCharacteristicCalculator? other)
    {
        if (other is null)
        {
            return false;
        }

        // This uses the data type's default comparer, so two calculators that both hold null are
        // equal.
        if (!EqualityComparer<LoadCharacteristicData?>.Default.Equals(_loadCharacteristic, other._loadCharacteristic))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // The hash uses only the data, which keeps it in step with Equals.
        return HashCode.Combine(_loadCharacteristic);
    }
}
