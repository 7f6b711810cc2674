/*
 * Picks the starter view model drawn for a feeder in the single line diagram, with one path for
 * IEC feeders and one for UL feeders. The shorter overloads read the start type from the feeder
 * and pass it to the longer ones, which choose a direct, reversing or star-delta view model. The
 * semiconductor start types reuse the view model of their plain counterpart. Any other start type,
 * a null start type or a null feeder yields null, so callers must expect no starter.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.FactoryClasses;

internal static class StarterFactory
{
    public static StartConfigViewModel GetStarter(double starterLeft, double starterTop, IFeederIec feeder, ICpdService cpdService = null, bool showProperties = false)
    {
        // A null feeder falls back to StartType.None, but the overload it calls returns null for a
        // null feeder before it checks the start type.
        return GetStarter(starterLeft, starterTop, feeder?.StartType ?? StartType.None, feeder, cpdService, showProperties);
    }

    public static StartConfigViewModel GetStarter(double starterLeft, double starterTop, StartType? startType, IFeederIec feeder, ICpdService cpdService = null, bool showProperties = false)
    {
        if (feeder is null)
            return null;

        if (startType.HasValue)
        {
            switch (startType.Value)
            {
                case StartType.Direct:
                case StartType.DirectWithSemiconductor:
                    return new DirectStarterIecViewModel(starterLeft, starterTop, feeder, cpdService, showProperties);
                case StartType.Reversing:
                case StartType.ReversingWithSemiconductor:
                    // On this IEC path the reversing view model is always created with
                    // isSoftStarterReversing set to false.
                    return new ReversingStarterIecViewModel(starterLeft, starterTop, feeder, cpdService, showProperties, isSoftStarterReversing: false);
                case StartType.StarDelta:
                    return new StarDeltaStarterViewModel(starterLeft, starterTop, feeder, cpdService, showProperties);
            }
        }

        // Reached for a null start type or for one with no case above, such as StartType.None.
        return null;
    }

    public static StartConfigViewModel GetStarterUl(double starterLeft, double starterTop, IFeederUl feeder, ICpdService cpdService = null, bool showProperties = false)
    {
        // Unlike the IEC overload, this one checks the feeder for null before reading its
        // StartType, so it needs no fallback start type.
        if (feeder is null)
            return null;

        return GetStarterUl(starterLeft, starterTop, feeder.StartType, feeder, cpdService, showProperties);
    }

    public static StartConfigViewModel GetStarterUl(double starterLeft, double starterTop, StartType? startType, IFeederUl feeder, ICpdService cpdService = null, bool showProperties = false)
    {
        if (feeder is null)
            return null;

        if (startType.HasValue)
        {
            switch (startType.Value)
            {
                case StartType.Direct:
                case StartType.DirectWithSemiconductor:
                    return new DirectStarterUlViewModel(starterLeft, starterTop, feeder, cpdService, showProperties);
                case StartType.Reversing:
                case StartType.ReversingWithSemiconductor:
                    return new ReversingStarterUlViewModel(starterLeft, starterTop, feeder, cpdService, showProperties);
                case StartType.StarDelta:
                    return new StarDeltaStarterUlViewModel(starterLeft, starterTop, feeder, cpdService, showProperties);
            }
        }

        return null;
    }
}
