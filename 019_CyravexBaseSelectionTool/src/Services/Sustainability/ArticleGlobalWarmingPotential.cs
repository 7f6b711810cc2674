/*
 * Describes the global warming potential figures of one article for JSON output. Each figure is
 * held as a ValueWithUnit that Json.NET skips. A paired string property converts that value to
 * kilograms and formats it for the current culture with five decimals, or returns null when the
 * value is null.
 */
using System.Globalization;
using Cyravex.Shared.Units;
using Newtonsoft.Json;

namespace Cyravex.Base.SelectionTool.Services.Sustainability
{
    public class ArticleGlobalWarmingPotential
    {
        /// <summary>
        /// init accessors allow setting only while the object is created, for example in an object
        /// initializer.
        /// </summary>
        public string Designation { get; init; }

        public string Mlfb { get; init; }

        public string Epd { get; init; }

        public int Count { get; init; }

        /// <summary>
        /// Ignored by the serializer, so only the formatted string below is written.
        /// </summary>
        [JsonIgnore]
        public ValueWithUnit GlobalWarmingPotentialTotalWithUnit { get; init; }

        public string GlobalWarmingPotentialTotal
        {
            // The culture is read whenever the getter runs. For example, 1500 g becomes 1.5 kg and
            // is shown with five decimals in that culture's number format.
            get => GlobalWarmingPotentialTotalWithUnit.IsNull ? null : GlobalWarmingPotentialTotalWithUnit.AsUnit(Unit.KiloGram).AsDisplayValue(CultureInfo.CurrentCulture, true, "F5");
        }

        [JsonIgnore]
        public ValueWithUnit GlobalWarmingPotentialDuringProductionWithUnit { get; init; }

        public string GlobalWarmingPotentialDuringProduction
        {
            get => GlobalWarmingPotentialDuringProductionWithUnit.IsNull ? null : GlobalWarmingPotentialDuringProductionWithUnit.AsUnit(Unit.KiloGram).AsDisplayValue(CultureInfo.CurrentCulture, true, "F5");
        }

        [JsonIgnore]
        public ValueWithUnit GlobalWarmingPotentialDuringOperationWithUnit { get; init; }

        public string GlobalWarmingPotentialDuringOperation
        {
            get => GlobalWarmingPotentialDuringOperationWithUnit.IsNull ? null : GlobalWarmingPotentialDuringOperationWithUnit.AsUnit(Unit.KiloGram).AsDisplayValue(CultureInfo.CurrentCulture, true, "F5");
        }

        [JsonIgnore]
        public ValueWithUnit GlobalWarmingPotentialAtTheEndOfLifeCycleWithUnit { get; init; }

        public string GlobalWarmingPotentialAtTheEndOfLifeCycle
        {
            get => GlobalWarmingPotentialAtTheEndOfLifeCycleWithUnit.IsNull ? null : GlobalWarmingPotentialAtTheEndOfLifeCycleWithUnit.AsUnit(Unit.KiloGram).AsDisplayValue(CultureInfo.CurrentCulture, true, "F5");
        }
    }
}
