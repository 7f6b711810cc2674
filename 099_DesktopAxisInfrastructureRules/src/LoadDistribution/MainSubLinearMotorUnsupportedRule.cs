/*
 * Configures the motor-solution rule for main/sub groups. A main/sub group gets an Error when any
 * of its axes stores the Linear motor solution, and Ok otherwise.
 */
using System;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

public class MainSubLinearMotorUnsupportedRule : LoadDistributionMotorSolutionUnsupportedRuleBase
{
    public override Guid RuleId => Guid.Parse("FA53553F-68FB-430A-B82D-43F81856744F");

    public override string Name => "MainSubLinearMotorUnsupportedRule";

    public override Guid LoadDistributionGroupTypeId => Guids4Plugin.MainSubGroupTypeId;
    /// <summary>
    /// Compared with the value restored from each axis's "MotorSolution" property.
    /// </summary>
    public override MotorSolution UnsupportedMotorSolution => MotorSolution.Linear;

    public override string TitleTextId => "Sizer_ID_MainSub_LinearMotorError_Title";

    public override string MessageTextId => "Sizer_ID_MainSub_LinearMotorError_Message";
}
