/*
 * Exercises three converter services. The restore after load keeps only entries that carry a data
 * id. Search inputs compare and hash equal regardless of option order and after cloning. A combi
 * axis whose expansion slot has no motor data is validated without a motor-converter combination
 * rating. Each service is built directly over fakes that answer only the calls named in their
 * lambdas.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Dalrilin.CPD.Designer.Tests;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_RestoreFreqConvAfterLoad;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.LineModule.CommonCalculations;
using Shared.Converter.ApplicationServices.MotorModule.CommonCalculations;
using Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common.ValidationChecks;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Plugin.Tests;

/// <summary>
/// Converter services of 229 as 190 registers them: the restore after load and the inputs its
/// searches are cached by.
/// </summary>
public class ConverterServiceTests
{
    [Fact]
    public void Restoring_after_load_skips_an_entry_without_data_id_and_still_restores_the_others()
    {
        // The database fake hands back this same entry for every order-number lookup, whichever
        // entry is being restored.
        var found = new FreqConvDataIdAndBaseType(new FreqConvProductDataId("NEW"), "6SL3210-1PE21-8UL0");
        var converterDb = Fake<IDBAdapterForFreqConv>.Of((name, _) => name == "GetFreqConvDataIdWithOrderNumber" ? found : null);
        var restore = new SS_RestoreFreqConvAfterLoad(ConverterSelectionStatusTests.Infrastructure(), converterDb);

        // "empty" has neither a data id nor further data. "saved" carries an OLD id for the same
        // base type.
        var result = restore.RequestSync(new RestoreFreqConvAfterLoadInput(new Dictionary<string, RestoreInput4OneFreqConv>
        {
            ["empty"] = new(null, null),
            ["saved"] = new(new FreqConvDataIdAndBaseType(new FreqConvProductDataId("OLD"), "6SL3210-1PE21-8UL0"), null)
        }));

        // Only the keys are checked, so the test holds whether "saved" ends up with the OLD or the
        // NEW id.
        Assert.Equal(["saved"], result.FreqConvDataIdsAndBaseTypes.Keys);
    }

    [Fact]
    public void Search_inputs_that_are_equal_hash_alike()
    {
        // The two inputs differ only in the order of their option list.
        var byOrderNumber = new FindFreqConvByOrderNumberInput("6SL3210-1PE21-8UL0", ["K50", "L21"], null, null, null, null);
        var reordered = new FindFreqConvByOrderNumberInput("6SL3210-1PE21-8UL0", ["L21", "K50"], null, null, null, null);
        // The equality and the matching hash codes show that option order is ignored on both
        // paths. Equal inputs with different hashes would break hash-based lookup.
        Assert.Equal(byOrderNumber, reordered);
        Assert.Equal(byOrderNumber.GetHashCode(), reordered.GetHashCode());

        var motorModules = new FindSuitableMotorModulesInput(null, [new MotorModuleData("axis", "6SL3120-2TE21-0AD0")], null, null, null, null, null, null);
        // The clone must equal its source and hash alike, including its nested list of
        // motor-module data.
        var copy = motorModules.Clone();
        Assert.Equal(motorModules, copy);
        Assert.Equal(motorModules.GetHashCode(), copy.GetHashCode());
    }
    [Fact]
    public void A_combi_expansion_slot_without_motor_data_is_checked_without_a_motor_combination_rating()
    {
        // The module is rated 9 A with an 18 A maximum. Its other sections are left null.
        var product = new MotorModuleProductData(new MotorModuleGeneralData("6SL3120-1TE21-0AD0", "S120"),
            new MotorModuleElectricalData(new SZDouble(9), new SZDouble(18), null, null, new SZDouble(4.8), null, null, null, null, new SZDouble(720), null, new SZDouble(0.8), null),
            null, null);
        // TryGetProductData puts the product into the third argument slot and returns true. That
        // is how this fake reports a found product.
        var motorModule = Fake<IMotorModuleData>.Of((name, args) =>
        {
            switch (name)
            {
                case "TryGetProductData":
                    args[2] = product;
                    return true;
                case "GetCalculatedVoltages":
                    return new CalculatedVoltages(400, null, 560, null);
                case "GetConverterSeriesIdForCombination":
                    // Boxed as int? because the fake returns object.
                    return (int?)11;
                default:
                    return null;
            }
        });
        // An expansion axis whose motor data the factory could not give (no motor on the axis).
        var expansion = new MotorModuleCalculationsInput("6SL3120-1TE21-0AD0", motorModule, null, null, null, null, null, string.Empty, null, false, null, default, default);
        // Every adapter is null. Only the combination checks object is real.
        var helper = new LineModuleCalculationHelper(null, null, null, new MotorConverterCombinationChecks(null, null, null));
        var validator = new AxisValidator(null, helper, new MotorModuleCalculationHelper(null, null, null));

        // The combi product carries no data and the details map is empty. The only slot is
        // Expansion1 on "axis", filled with the motor-module input that has no motor data.
        var result = validator.GetAxisValidationResult(new CombiProductData(null, null, null, null),
            new AxisValidationInputForDetails(new Dictionary<CombiSlotId, CombiMotorModuleDetailsInput>(),
                new Dictionary<CombiSlotId, MotorModuleCalculationsInput> { [new CombiSlotId(CombiSlotType.Expansion1, "axis")] = expansion }, null),
            CancellationToken.None);

        // Single() also requires the result to hold exactly one axis.
        Assert.Equal(ValidationResult.Irrelevant, result.Axes.Single().Value.DimensioningStatusMotorConverterCombination.ValidationResult);
    }
}
