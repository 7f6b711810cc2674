/*
 * Cable-dimensioning status shown in the project tree, exposing text-resource IDs and a result
 * type through the CalculationResult overrides. Ok sets only its result type and leaves every text
 * ID null, while Failed and SavedCalculationResultChanged carry text IDs with the Error type.
 * Every instance reports the same Guid, taken from the static CalculationGuid.
 */
using System;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product
{
	public class CableDimensioningProjectTreeStatus : CalculationResult
	{
		public static Guid CalculationGuid { get; } = Constants.CableDimensioningStatusGuid;

		public static CableDimensioningProjectTreeStatus Ok { get; } = new CableDimensioningProjectTreeStatus(CalculationResultType.Ok);

		public static CableDimensioningProjectTreeStatus Failed { get; } = new CableDimensioningProjectTreeStatus("CalculationFailedStatusTitle", "CalculationFailedStatusMessage",
			"CalculationFailedStatusSuggestion", CalculationResultType.Error);

		/// <summary>
		/// Uses the same text ID for both the name and the description.
		/// </summary>
		public static CableDimensioningProjectTreeStatus SavedCalculationResultChanged { get; } =
			new CableDimensioningProjectTreeStatus("RecalculationNecessary", "RecalculationNecessary", "RecalculateSuggestion", CalculationResultType.Error);

		public override string DescriptionTextId { get; }

		public override string NameTextId { get; }

		public override string SuggestionTextId { get; }

		public override CalculationResultType ResultType { get; }

		public Guid Guid => CalculationGuid;

		/// <summary>
		/// Private so that a status without text IDs can only be created for the shared Ok
		/// instance.
		/// </summary>
		private CableDimensioningProjectTreeStatus(CalculationResultType result)
		{
			ResultType = result;
		}

		public CableDimensioningProjectTreeStatus(string name, string message, string suggestion, CalculationResultType result)
		{
			NameTextId = name;
			DescriptionTextId = message;
			ResultType = result;
			SuggestionTextId = suggestion;
		}
	}
}
