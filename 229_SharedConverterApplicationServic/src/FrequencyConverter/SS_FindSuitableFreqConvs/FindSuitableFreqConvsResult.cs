/*
 * Holds the frequency-converter solutions found by a search, together with the servo and
 * portfolio-selection flags, and can produce a copy of itself.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs;

public class FindSuitableFreqConvsResult : ConverterBaseResult, ICloneable<FindSuitableFreqConvsResult>
{
	public FindSuitableFreqConvsResult(IReadOnlyList<BaseBaseTypeData> baseTypeSolutions, bool isServoSolution, bool wasSelectedOnPortfolioSelection)
		: base(baseTypeSolutions, isServoSolution, wasSelectedOnPortfolioSelection)
	{
	}

	public FindSuitableFreqConvsResult Clone()
	{
		// A null solution list stays null in the copy; otherwise the list is rebuilt from
		// CloneEnumerable, and both flags are copied as they are.
		return new FindSuitableFreqConvsResult(base.BaseTypeSolutions?.CloneEnumerable()?.ToList(), base.IsServoSolution, base.WasSelectedOnPortfolioSelection);
	}
}
