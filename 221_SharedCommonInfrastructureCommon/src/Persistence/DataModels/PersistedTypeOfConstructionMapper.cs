using System.Diagnostics;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

public static class PersistedTypeOfConstructionMapper
{
    public static TypeOfConstruction ToDomain(this PersistedTypeOfConstruction source)
    {
        // Matching by explicit case makes the result independent of the underlying numbers of
        // either enum: Chassis_2 maps to Chassis_2 whatever integer each side gives it.
        TypeOfConstruction result;
        switch (source)
        {
            case PersistedTypeOfConstruction.Unknown: result = TypeOfConstruction.Unknown; break;
            case PersistedTypeOfConstruction.Booksize: result = TypeOfConstruction.Booksize; break;
            case PersistedTypeOfConstruction.BooksizeCompact: result = TypeOfConstruction.BooksizeCompact; break;
            case PersistedTypeOfConstruction.Chassis: result = TypeOfConstruction.Chassis; break;
            case PersistedTypeOfConstruction.Chassis_2: result = TypeOfConstruction.Chassis_2; break;
            case PersistedTypeOfConstruction.Combi: result = TypeOfConstruction.Combi; break;
            case PersistedTypeOfConstruction.Masterdrives: result = TypeOfConstruction.Masterdrives; break;
            case PersistedTypeOfConstruction.Compact: result = TypeOfConstruction.Compact; break;
            case PersistedTypeOfConstruction.Modular: result = TypeOfConstruction.Modular; break;
            case PersistedTypeOfConstruction.Blocksize: result = TypeOfConstruction.Blocksize; break;
            case PersistedTypeOfConstruction.Cabinet: result = TypeOfConstruction.Cabinet; break;
            // This branch is reached by integers cast to the enum that name no member. A member
            // added to the persisted enum without a case here also ends up here.
            default:
                throw new UnreachableException($"Unknown enum value: {source}");
        }

        return result;
    }

    public static PersistedTypeOfConstruction ToPersisted(this TypeOfConstruction source)
    {
        PersistedTypeOfConstruction result;
        switch (source)
        {
            case TypeOfConstruction.Unknown: result = PersistedTypeOfConstruction.Unknown; break;
            case TypeOfConstruction.Booksize: result = PersistedTypeOfConstruction.Booksize; break;
            case TypeOfConstruction.BooksizeCompact: result = PersistedTypeOfConstruction.BooksizeCompact; break;
            case TypeOfConstruction.Chassis: result = PersistedTypeOfConstruction.Chassis; break;
            case TypeOfConstruction.Chassis_2: result = PersistedTypeOfConstruction.Chassis_2; break;
            case TypeOfConstruction.Combi: result = PersistedTypeOfConstruction.Combi; break;
            case TypeOfConstruction.Masterdrives: result = PersistedTypeOfConstruction.Masterdrives; break;
            case TypeOfConstruction.Compact: result = PersistedTypeOfConstruction.Compact; break;
            case TypeOfConstruction.Modular: result = PersistedTypeOfConstruction.Modular; break;
            case TypeOfConstruction.Blocksize: result = PersistedTypeOfConstruction.Blocksize; break;
            case TypeOfConstruction.Cabinet: result = PersistedTypeOfConstruction.Cabinet; break;
            default:
                throw new UnreachableException($"Unknown enum value: {source}");
        }

        return result;
    }
}
