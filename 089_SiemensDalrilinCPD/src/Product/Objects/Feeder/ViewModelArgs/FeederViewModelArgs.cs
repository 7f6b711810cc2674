/*
 * Top-level feeder arguments, with both nested argument objects created up front so callers only
 * fill them.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs
{
    public class FeederViewModelArgs
    {
        public FeederCpdViewModelArgs Cpd { get; } = new FeederCpdViewModelArgs();

        public FeederCyravexViewModelArgs Cyravex { get; } = new FeederCyravexViewModelArgs();
    }
}
