// The configurator's status rules (missing from the first commit), written from Engine, which stores each rule's result
// for the device under the rule's Guid, and from the rule texts in BraumatProgramTexts.Rules.
using System;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Rules
{
    /// <summary>
    /// A rule's result on the configurator device; Guid is the key of the result.
    /// </summary>
    public abstract class BraumatRule : CalculationResult
    {
        public abstract Guid Guid { get; }
    }

    /// <summary>
    /// An error while an area holds more controller units (PCUs and all-in-one bundles) than its infrastructure plans.
    /// </summary>
    public class TooManyPcusRule : BraumatRule
    {
        private readonly BraumatModel _model;

        public TooManyPcusRule(BraumatModel model)
        {
            _model = model;
        }

        public override Guid Guid { get; } = Guid.Parse("3B0E5C3D-4B8F-4C47-9A1E-6F2D7C8A9B10");

        public override string NameTextId => BraumatProgramTexts.Rules.TooManyPcusName;

        public override string DescriptionTextId => BraumatProgramTexts.Rules.TooManyPcusDescription;

        public override CalculationResultType ResultType =>
            _model.Areas.Any(a => new BundlesCalculator(a).GetCount() > new BundlesCalculator(a).GetMaxCount())
                ? CalculationResultType.Error
                : CalculationResultType.Ok;
    }
}
