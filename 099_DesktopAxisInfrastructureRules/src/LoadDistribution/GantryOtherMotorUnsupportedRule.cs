namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

using System;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;

public class GantryOtherMotorUnsupportedRule : LoadDistributionMotorSolutionUnsupportedRuleBase
{
    public override Guid RuleId => Guid.Parse("DFCA79ED-AACE-438E-8CCB-DB8FF560F2EF");

    public override string Name => nameof(GantryOtherMotorUnsupportedRule);

    public override Guid LoadDistributionGroupTypeId => Guids4Plugin.GantryGroupTypeId;

    /// <summary>
    /// Only the alien (other) motor solution is rejected for gantry groups; catalogue motor solutions pass.
    /// </summary>
    public override MotorSolution UnsupportedMotorSolution => MotorSolution.Alien;

    public override string TitleTextId => "Sizer_ID_Gantry_OtherMotorError_Title";

    public override string MessageTextId => "Sizer_ID_Gantry_OtherMotorError_Message";
}
