/*
 * Sets up the shared encoder-necessity check for gantry axis groups. It gives the rule its
 * identity and localization keys, and only stored results whose load distribution is Gantry can
 * raise its Info hint.
 */
using System;

using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.Infrastructure.Adapter.Rules
{
    public class HintGantryEncoderNecessityRule : HintLoadDistributionEncoderNecessityRuleBase
    {
        public override string Name => "HintGantryEncoderNecessityRule";


        public override Guid RuleId => Guid.Parse("FF2E3E81-28F3-4824-9CD8-81FA1935CD23");

        public override string Title => "Sizer_ID_Gantry_EncoderError_Title";
        public override string Message => "Sizer_ID_Gantry_EncoderError_Message";


        public override LoadDistributionType LoadDistributionType => LoadDistributionType.Gantry;
    }
}
