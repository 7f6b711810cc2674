/*
 * Converts simple-selection load factors between the domain type and its persisted form as
 * extension methods, copying the baseload and overload work speed and work load values one to one
 * in the same constructor order.
 */
using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;

namespace Shared.Motor.Infrastructure.Persistence;

public static class LoadFactorsPersistenceMapper
{
    public static DomainModel.LoadData.LoadFactorsForSimpleSelection ToDomain(this PersistedSimpleLoadFactors persisted)
    {
        // A null persisted record maps to null instead of throwing.
        if (persisted == null)
            return null;

        return new DomainModel.LoadData.LoadFactorsForSimpleSelection(
            persisted.BaseloadWorkSpeed,
            persisted.BaseloadWorkLoad,
            persisted.OverloadWorkSpeed,
            persisted.OverloadWorkLoad);
    }

    public static PersistedSimpleLoadFactors ToPersisted(this DomainModel.LoadData.LoadFactorsForSimpleSelection domain)
    {
        return new PersistedSimpleLoadFactors(
            domain.BaseloadWorkSpeed,
            domain.BaseloadWorkLoad,
            domain.OverloadWorkSpeed,
            domain.OverloadWorkLoad);
    }
}
