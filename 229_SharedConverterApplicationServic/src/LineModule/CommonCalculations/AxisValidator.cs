/*
 * Runs motor module calculations and combi checks for axis slots of a combi line module, and
 * collects the per-slot results into an AxisValidationResult keyed by CombiSlotId. The detailed
 * overload first looks up each internal axis in the combi product's combination data. It builds a
 * calculation input from the resolved order number and series, then handles expansion axes whose
 * calculation input is already supplied. The plain overload only handles pre-built inputs. For
 * each processed slot, GetMotorModuleDetails runs first and its result feeds ChecksForCombi, so
 * the two helpers are used in that order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.MotorModule.CommonCalculations;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;

namespace Shared.Converter.ApplicationServices.LineModule.CommonCalculations;

public class AxisValidator : IAxisValidator
{
    private readonly IInternalMotorModuleDataForCombiFactory _internalMoMoDataFactory;
    private readonly ILineModuleCalculationHelper _calculationHelper;
    private readonly IMotorModuleCalculationHelper _moMoCalculationHelper;

    public AxisValidator(IInternalMotorModuleDataForCombiFactory internalMoMoDataFactory, ILineModuleCalculationHelper calculationHelper, IMotorModuleCalculationHelper moMoCalculationHelper)
    {
        _internalMoMoDataFactory = internalMoMoDataFactory;
        _calculationHelper = calculationHelper;
        _moMoCalculationHelper = moMoCalculationHelper;
    }

    /// <summary>
    /// Internal axes need a per-slot lookup of motor data, while expansion axes arrive with a
    /// ready-made input; cancellation is checked once up front, and after that it is left to the
    /// helpers that receive the token.
    /// </summary>
    public AxisValidationResult GetAxisValidationResult(CombiProductData combiProductData, AxisValidationInputForDetails input, CancellationToken cancelToken)
    {
        cancelToken.ThrowIfCancellationRequested();

        Dictionary<CombiSlotId, GetCombiMotorModuleDetailsResult> dic = new();
        foreach ((CombiSlotId combiSlotId, CombiMotorModuleDetailsInput internalData) in input.InternalAxes)
        {
            // A slot whose type has no internal data in this combi product is skipped, so it gets
            // no entry in the result.
            var type = combiProductData.CombiCombinationsData.GetInternalData(combiSlotId.Type);

            if (type != null)
            {
                // The control unit generation is passed as the enum default, not taken from the
                // axis input.
                var internalMotorData = _internalMoMoDataFactory.GetInternalMotorModuleData(type.OrderNumber,
                                                                                            default(ControlUnitGeneration),
                                                                                            type.SeriesId,
                                                                                            internalData.PortfolioSelectionSettings);
                // Only the per-slot values come from the internal axis input; the other arguments
                // are fixed as an empty string, nulls and defaults.
                var input2 = new MotorModuleCalculationsInput(
                        type.OrderNumber,
                        internalMotorData,
                        internalData.MotorData4ConverterDimensioning,
                        internalData.ConfigInputBuilder,
                        internalData.DimensioningSpecifications,
                        internalData.ConverterSettings,
                        internalData.PortfolioSelectionSettings,
                        string.Empty,
                        null,
                        internalData.ApplyExtendedChecks,
                        null,
                        default,
                        default);

                var moMoCalculation = _moMoCalculationHelper.GetMotorModuleDetails(input2, cancelToken);
                var combiResult = _calculationHelper.ChecksForCombi(combiSlotId.Type, input2, moMoCalculation, combiProductData, cancelToken);

                // Dictionary.Add throws on a duplicate key, so the same slot id must not appear
                // twice, including once among internal and once among expansion axes.
                dic.Add(combiSlotId, combiResult);
            }
        }

        foreach ((CombiSlotId combiSlotId, MotorModuleCalculationsInput expansionData) in input.ExpansionAxes)
        {
            var moMoCalculation = _moMoCalculationHelper.GetMotorModuleDetails(expansionData, cancelToken);
            var combiResult = _calculationHelper.ChecksForCombi(combiSlotId.Type, expansionData, moMoCalculation, combiProductData, cancelToken);
            dic.Add(combiSlotId, combiResult);
        }

        return new AxisValidationResult(dic);
    }

    /// <summary>
    /// Every axis here already carries its own calculation input, so no lookup against the
    /// product's combination data is done and no slot is skipped; unlike the other overload, there
    /// is no cancellation check before the loop.
    /// </summary>
    public AxisValidationResult GetAxisValidationResult(CombiProductData combiProductData, AxisValidationInput input, CancellationToken cancelToken)
    {
        Dictionary<CombiSlotId, GetCombiMotorModuleDetailsResult> dic = new();
        foreach ((CombiSlotId combiSlotId, MotorModuleCalculationsInput data) in input.Axes)
        {
            var moMoCalculation = _moMoCalculationHelper.GetMotorModuleDetails(data, cancelToken);
            var combiResult = _calculationHelper.ChecksForCombi(combiSlotId.Type, data, moMoCalculation, combiProductData, cancelToken);
            dic.Add(combiSlotId, combiResult);
        }

        return new AxisValidationResult(dic);
    }
}
