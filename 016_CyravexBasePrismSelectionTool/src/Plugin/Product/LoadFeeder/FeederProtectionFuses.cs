/*
 * Immutable holder for three optional fuse values fixed at construction; each may be null
 * independently, and the getters return exactly what was passed.
 */
using Cyravex.Plugin.Product.LoadFeeder;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder
{
    public class FeederProtectionFuses : IFeederProtectionFuses
    {
        public FeederProtectionFuses(double? am, double? bs88, double? gg)
        {
            Am   = am;
            Bs88 = bs88;
            Gg   = gg;
        }

        public double? Am { get; }
        public double? Bs88 { get; }

        public double? Gg { get; }
    }
}
