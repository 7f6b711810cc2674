/*
 * Wraps one optional load data provider for rotary motors so it can be passed, cloned and compared
 * like the other service inputs. Clone calls the provider's own Clone. Equality and the hash defer
 * to the provider, so a null provider equals only another null provider.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;

namespace Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

public class LoadRelatedData : EqualityComparerBase<LoadRelatedData>, ICloneable<LoadRelatedData>
{
    public ILoadDataProviderForRotaryMotors? LoadDataProvider { get; }
    public LoadRelatedData(ILoadDataProviderForRotaryMotors? loadDataProvider)
    {
        this.LoadDataProvider = loadDataProvider;
    }

    public LoadRelatedData Clone()
    {
        return new LoadRelatedData(this.LoadDataProvider?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not LoadRelatedData other) return false;

        // With a single member, this one comparison decides equality: two nulls are equal, and
        // otherwise the provider's Equals decides.
        if (!EqualityComparer<ILoadDataProviderForRotaryMotors>.Default.Equals(LoadDataProvider, other.LoadDataProvider)) return false;

        return true;
    }

    public override int GetHashCode()
    {
        // Hashes the single member, so a null provider hashes as zero.
        return HashCode.Combine(LoadDataProvider);
    }
}
