/*
 * Locks this option and the "MotorReactor" option against each other. If the motor reactor choice
 * is anything other than "No", this option becomes read-only. Otherwise, if this option's choice
 * is not "No", the motor reactor becomes read-only.
 */
using System.Collections.Generic;

using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Extension.S120
{
    /// <summary>
    /// Users will get confused by selecting Dv/Dt filter while at the same time deselecting motor reactor.
    /// For this reason, they are read-only depending on the other option, see SIZERWEB-324
    /// </summary>
    class Dvdtfilter : IOptionExtension
    {
        public string Id { get; } = "S120.Dvdtfilter";
        /// <summary>
        /// "MotorReactor" is listed because PostEvaluateOption reads that option's selection.
        /// </summary>
        public IEnumerable<string> DependsOnOptionIds { get; } = new List<string> { "MotorReactor" };

        public bool OptionVisible(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            return true;
        }

        public IOrderNumberData? ParseSecondaryOrderNumber(IInputConfigData inputConfig, IActualConfigData actualConfig, IOrderNumberWithQuantity secondaryOrderNumber)
        {
            return null;
        }

        public void ParseEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData)
        {
        }

        public void PostEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData,
        IPostEvaluateOptionConfig postEvaluateOptionConfig)
        {
            var motorReactor = actualConfig.GetOption("MotorReactor");

            // This check runs first, so when both options are set to something other than "No",
            // only this option is locked.
            if (motorReactor.Selected.Id != "No")
            {
                optionData.ReadOnly = true;
                return;
            }

            // This is reached only when the motor reactor is "No", so at most one of the two
            // options is made read-only per pass.
            if (optionData.Selected.Id != "No")
            {
                motorReactor.ReadOnly = true;
            }
        }

        public void PostEvaluateConfiguration(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
        }
    }
}
