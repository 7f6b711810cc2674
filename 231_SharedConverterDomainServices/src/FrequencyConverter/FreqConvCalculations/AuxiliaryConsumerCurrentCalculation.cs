/*
 * Totals the rated and maximum currents of an auxiliary consumer. It adds its own needs, its
 * direct subconsumptions and, recursively, each secondary consumer's full totals. Each sum keeps
 * the smallest significant-digit count among its addends.
 */
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.Significance;
using System;

namespace Shared.Converter.DomainServices.FrequencyConverter.FreqConvCalculations;

public static class AuxiliaryConsumerCurrentCalculation
{
    /// <summary>
    /// Calculate total currents including subconsumers
    /// </summary>
    /// <param name="needs"></param>
    /// <returns></returns>
    public static (SZDouble RatedCurrent, SZDouble MaxCurrent) GetTotalCurrents(this AuxiliaryCurrentConsumerNeeds needs)
    {
        // The sums start at zero, so a consumer with no intrinsic, subconsumption or secondary
        // data yields (0, 0).
        SZDouble ratedCurrent = new SZDouble(0);
        SZDouble maxCurrent = new SZDouble(0);

        // itself
        if (needs.IntrinsicCurrentNeeds != null)
        {
            ratedCurrent = needs.IntrinsicCurrentNeeds.RatedCurrent;
            maxCurrent = needs.IntrinsicCurrentNeeds.MaxCurrent;
        }

        // subconsumptions
        if (needs.SubConsumptionNeeds != null)
        {
            foreach (var subConsumption in needs.SubConsumptionNeeds)
            {
                ratedCurrent.Value += subConsumption.RatedCurrent.Value;
                // The sum is only as precise as its least precise addend. For example, 2.00 A with
                // 3 digits plus 0.5 A with 1 digit gives 2.5 A with 1 digit.
                ratedCurrent.SigDigits = Math.Min(ratedCurrent.SigDigits, subConsumption.RatedCurrent.SigDigits);

                maxCurrent.Value += subConsumption.MaxCurrent.Value;
                maxCurrent.SigDigits = Math.Min(maxCurrent.SigDigits, subConsumption.MaxCurrent.SigDigits);
            }
        }

        // subconsumers
        if (needs.SecondaryConsumerNeeds != null)
        {
            foreach (var subConsumer in needs.SecondaryConsumerNeeds)
            {
                // The recursive call returns the subconsumer's whole subtree total, so consumers
                // nested at any depth are counted.
                ratedCurrent.Value += GetTotalCurrents(subConsumer).RatedCurrent.Value;
                ratedCurrent.SigDigits = Math.Min(ratedCurrent.SigDigits, GetTotalCurrents(subConsumer).RatedCurrent.SigDigits);

                maxCurrent.Value += GetTotalCurrents(subConsumer).MaxCurrent.Value;
                maxCurrent.SigDigits = Math.Min(maxCurrent.SigDigits, GetTotalCurrents(subConsumer).MaxCurrent.SigDigits);
            }
        }

        return (ratedCurrent, maxCurrent);
    }
}
