/*
 * Adds the utilization of the option board named in the configuration consequence to the running
 * total.
 */
using Shared.CE.DomainModel.Utilization;
using Shared.Common.DomainServices.Commons.Pipeline;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Reflection;

namespace Shared.CE.DomainServices.Utilization
{
    public class CalculateOptionBoardUtilization : PipeBase<IConfigurationStatus, double?>
    {
        private const string OptionBoard = "OptionBoard";
        private readonly OptionBoardDataProvider _provider;

        public CalculateOptionBoardUtilization(OptionBoardDataProvider provider)
        {
            _provider = provider;
        }

        protected override bool IsHandlingCompleted(double? result) => result is null;

        protected override double? HandleRequest(IConfigurationStatus input, double? prevResult)
        {
            // If the consequence, its dictionary or the OptionBoard entry is missing, the total
            // passes through unchanged.
            if (input?.ConfigurationConsequence?.PrimaryConsequenceDictionary is IDictionary<string, object> dict
                && dict.TryGetValue(OptionBoard, out object ob))
            {
                prevResult += GetUtilizationOfOptionBoard(ob as string);
            }

            return prevResult;
        }

        private double? GetUtilizationOfOptionBoard(string? optionBoard)
        {
            // A non-string entry also arrives here as null through the as cast, so it costs 0.0.
            if (string.IsNullOrEmpty(optionBoard))
            {
                return 0.0;
            }
            else
            {
                // The board name must exactly match a public property of OptionBoardDataProvider.
                // With no match the result is null, which makes the running total null.
                return (double?)typeof(OptionBoardDataProvider).GetProperties().FirstOrDefault(p => p.Name == optionBoard)?.GetValue(_provider);
            }
        }
    }
}
