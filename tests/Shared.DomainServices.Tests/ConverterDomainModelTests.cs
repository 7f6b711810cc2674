/*
 * Checks two rules of the converter domain model. Line-module and frequency-converter general data
 * must compare equal to an identically built copy even when no product dimensions are given. A
 * frequency-converter dimensioning status must report Error for applicability when an Error is
 * passed in the position the test name ties to reluctance, even though every other result is Ok.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Siemens.Sizer.Significance;
using Xunit;

namespace Shared.DomainServices.Tests;

public class ConverterDomainModelTests
{
    [Fact]
    public void General_data_without_product_dimensions_equals_an_identical_copy()
    {
        // Local factories build a fresh instance on each call, so Equals compares two separate
        // objects with the same values rather than one reference with itself.
        static LineModuleGeneralData LineModule() => new("LM", "", "S120", 1, 1, default, "", "FSA", TypeOfConstruction.Booksize, default, null, new SZDouble(0),
            default, false, false, default, new SZDouble(0), new SZDouble(0), "", 1, "");
        static GeneralData Converter() => new("FC", "", "G120", 1, "", TypeOfConstruction.Blocksize, "FSA", default, default, false, new SZDouble(4000), null, 20, 0, null);

        Assert.True(LineModule().Equals(LineModule()));
        Assert.True(Converter().Equals(Converter()));
    }

    [Fact]
    public void Frequency_converter_status_with_unsupported_reluctance_is_not_applicable()
    {
        var status = new FreqConvDimensioningStatus(new DimensioningStatusEnvironment(), new FreqConvDimensioningStatusMains(), new FreqConvDimensioningStatusConstraints(),
            new DimensioningStatusLoad(), new DimensioningStatusPulseFrequency(), new DimensioningStatusPortfolioSettings(), new FreqConvDimensioningStatusBrakingResistor(),
            ValidationResult.Ok, new FreqConvDimensioningStatusEnergyDissipation(), ValidationResult.Ok, new DimensioningStatusVpm(), ValidationResult.Error, ValidationResult.Ok);

        // Ok_Applicability is expected to take the Error passed in the second-to-last argument,
        // even though the results passed alongside it are Ok.
        Assert.Equal(ValidationResult.Error, status.Ok_Applicability);
    }
}
