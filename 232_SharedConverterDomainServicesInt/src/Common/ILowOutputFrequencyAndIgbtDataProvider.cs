/*
 * Declares a cloneable provider that returns motor currents for a converter series id, and the low
 * output frequency and IGBT data for that series, which also needs an IGBT type, dimensioning
 * specifications and calculated motor voltages.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public interface ILowOutputFrequencyAndIgbtDataProvider : ICloneable<ILowOutputFrequencyAndIgbtDataProvider>
    {
        MotorCurrentsForConverterDimensioning GetMotorCurrents(int seriesId);

        LowOutputFrequencyAndIgbtData GetLowOutputFrequencyAndIgbtData(int seriesId, int igbtType, DimensioningSpecifications dimSpecs, CalculatedVoltages motorVoltages);
    }
}
