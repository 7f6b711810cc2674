/*
 * Checks the performance requirement that IpcAssistentPerformanceCalculationHelper derives from
 * filter settings keyed by selection option.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

public class IpcAssistentPerformanceCalculationHelperTests
{
    [Fact]
    public void AFilterValueThatIsNoOptionCountsAsFactorOneInTheGeneralGroup()
    {
        // A single Boolean option whose value is a mocked business object rather than an option
        // value.
        var filterOptions = new Dictionary<SelectionOption, IBusinessObject> { [new BooleanOption("Wlan")] = Mock.Of<IBusinessObject>() };

        // One general group with factor 1, scaled by 4 to the S7-1500 table values.
        Assert.Equal(4, IpcAssistentPerformanceCalculationHelper.CalculatePerformanceRequirementForFilterSettings(filterOptions));
    }
}
