/*
 * Pairs the Iec Cpd arguments with the Cyravex arguments; both objects exist from construction
 * onward.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs
{
    public class FeederIecViewModelArgs
    {
        public FeederIecCpdViewModelArgs Cpd { get; } = new FeederIecCpdViewModelArgs();

        public FeederCyravexViewModelArgs Cyravex { get; } = new FeederCyravexViewModelArgs();
    }
}
