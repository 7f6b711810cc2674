/*
 * Sets up the shared encoder-necessity check for main/sub axis groups. It supplies the rule
 * identity and the Info title and message keys that apply when a stored result with a failing
 * encoder count has MainSub distribution.
 */
using System;

using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.Infrastructure.Adapter.Rules
{
    public class HintMainSubEncoderNecessityRule : HintLoadDistributionEncoderNecessityRuleBase
    {
        public override string Name => "HintMainSubEncoderNecessityRule";


        public override Guid RuleId => Guid.Parse("F0D4EF7C-976E-44BF-8F37-C93321EED5C4");

        public override string Title => "Sizer_ID_MainsubEncoderError_InfoTitle";
        public override string Message => "Sizer_ID_MainsubEncoderError_InfoMessage";


        /// <summary>
        /// Main/sub groups are matched through the MainSub value.
        /// </summary>
        public override LoadDistributionType LoadDistributionType => LoadDistributionType.MainSub;
    }

}
