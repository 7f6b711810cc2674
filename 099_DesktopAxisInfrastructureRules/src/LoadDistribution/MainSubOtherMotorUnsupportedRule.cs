using System;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Base.GuidPool;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution
{
    /// <summary>
    /// Class implementation for 'MainSubOtherMotorUnsupportedRule' rule.
    /// </summary>
    public class MainSubOtherMotorUnsupportedRule : LoadDistributionMotorSolutionUnsupportedRuleBase
    {
        /// <summary>
        /// The rule GUID.
        /// </summary>
        public override Guid RuleId => Guid.Parse("E0F78FDA-E2F9-46C0-BA5E-DA97620389AF");
        
        /// <summary>
        /// The rule name.
        /// </summary>
        public override string Name => "MainSubOtherMotorUnsupportedRule";

        /// <summary>
        /// Load distribution type group GUID in which this rule should be raised.
        /// </summary>
        public override Guid LoadDistributionGroupTypeId => Guids4Plugin.MainSubGroupTypeId;

        /// <summary>
        /// The unsupported motor solution.
        /// </summary>
        public override MotorSolution UnsupportedMotorSolution => MotorSolution.Alien;

        /// <summary>
        /// Text ID for the notification title.
        /// </summary>
        public override string TitleTextId => "Sizer_ID_MainSub_OtherMotorError_Title";

        /// <summary>
        /// Text ID for the notification message.
        /// </summary>
        public override string MessageTextId => "Sizer_ID_MainSub_OtherMotorError_Message";
    }
}
