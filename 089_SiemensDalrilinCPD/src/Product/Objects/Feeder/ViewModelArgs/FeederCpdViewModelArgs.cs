/*
 * Groups the Iec, Ul and Common argument sets; each is created once and can be filled but never
 * replaced.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs
{
    public class FeederCpdViewModelArgs
    {
        public FeederIecCpdViewModelArgs Iec { get; } = new FeederIecCpdViewModelArgs();

        public FeederUlCpdViewModelArgs Ul { get; } = new FeederUlCpdViewModelArgs();

        public FeederCommonCpdViewModelArgs Common { get; } = new FeederCommonCpdViewModelArgs();
    }
}
