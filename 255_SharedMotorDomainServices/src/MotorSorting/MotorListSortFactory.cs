/*
 * Picks the sort strategy for a motor list from the selection settings and a drive-system flag.
 * Drive systems get their own sort regardless of the settings. Otherwise the motor solution
 * chooses a helper, and whether any gearbox series is selected decides between geared and ungeared
 * variants. Geared combinations that no helper handles fall back to NotAvailableSort.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;

namespace Shared.Motor.DomainServices.MotorSorting;

public static class MotorListSortFactory
{
    public static IMotorListSort BuildMotorListSort(MotorPortfolioSelectionSettings settings, bool isDriveSystem)
    {
        // Null settings throw even when isDriveSystem is true, because this check runs before the
        // drive-system branch.
        ArgumentNullException.ThrowIfNull(settings, nameof(settings));

        if (isDriveSystem)
        {
            return new DriveSystemSort();
        }
        else
        {
            // A motor counts as geared as soon as at least one gearbox series is present; an empty
            // collection selects the no-gear sorts.
            bool isGearedMotor = settings.GearboxSeries.Any();
            switch (settings.MotorSolution)
            {
                // Mains operation with converter
                case MotorSolution.MainsMotorAtConverter:
                    return GetMainsMotorAtConverterSorting(settings, isGearedMotor);
                // Ready-to-use motors
                case MotorSolution.ConverterDutyMotor:
                    return GetConverterDutyMotorSorting(settings, isGearedMotor);
                // Linear motor
                case MotorSolution.Linear:
                    return GetLinearMotorSorting();
                default:
                    // Any solution not matched above lands here: servo-like solutions get servo
                    // sorting, and every other value throws.
                    if (settings.MotorSolution.IsTreatedAsServo())
                    {
                        return GetServoMotorSorting(settings, isGearedMotor);
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("Value not supported: " + settings.MotorSolution.ToString());
                    }
            }
        }
    }

    private static IMotorListSort GetMainsMotorAtConverterSorting(MotorPortfolioSelectionSettings settings, bool isGearedMotor)
    {
        if (isGearedMotor)
        {
            // Only the standard gearbox category has a geared sort for this solution; a geared
            // selection in any other category reaches the fallback below.
            if (settings.GearboxPortfolio.GearboxCategory == GearboxCategory.Standard)
            {
                return new MainsMotorAtConverterSimogearSort();
            }
        }
        else
        {
            return new MainsMotorAtConverterNoGearSort();
        }
        // In case any other option is available the default (Not Available) is returned instead
        return new NotAvailableSort();
    }

    private static IMotorListSort GetServoMotorSorting(MotorPortfolioSelectionSettings settings, bool isGearedMotor)
    {
        if (isGearedMotor)
        {
            // Standard category is tested first, so the planetary flag only decides the result for
            // non-standard categories.
            if (settings.GearboxPortfolio.GearboxCategory == GearboxCategory.Standard)
            {
                return new ServoSimoGearSort();
            }
            if (settings.GearboxPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor)
            {
                return new ServoPlanetarySort();
            }
        }
        else
        {
            return new ServoNoGearSort();
        }
        // In case any other option is available the default (Not Available) is returned instead
        return new NotAvailableSort();
    }

    private static IMotorListSort GetConverterDutyMotorSorting(MotorPortfolioSelectionSettings settings, bool isGearedMotor)
    {
        if (isGearedMotor)
        {
            // As with mains operation, only a standard-category gearbox yields a geared sort here;
            // other categories reach the fallback.
            if (settings.GearboxPortfolio.GearboxCategory == GearboxCategory.Standard)
            {
                return new ReluctanceSimoGearSort();
            }
        }
        else
        {
            return new ConverterDutyNoGearSort();
        }
        // In case any other option is available the default (Not Available) is returned instead
        return new NotAvailableSort();
    }

    private static IMotorListSort GetLinearMotorSorting()
    {
        return new LinearMotorSort();
    }
}
