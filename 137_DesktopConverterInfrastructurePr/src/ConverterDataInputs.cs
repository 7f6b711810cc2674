/*
 * Bundles the converter, motor-module, frequency-converter, dimensioning and database inputs that
 * ConverterDataSource reads from, so one object can be passed in place of six separate arguments.
 */
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Desktop.Converter.Infrastructure.PrintingNewGen;

public class ConverterDataInputs
{
    public IConverterData? ConverterData { get; }

    public IMotorModuleData? MotorModuleData { get; }

    public IFreqConvData? FreqConvData { get; }

    public IConverterDimensioningCalculator? ConverterDimensioningCalculator { get; }

    public IMotorData4ConverterDimensioning? MotorDataForConverterDimensioning { get; }

    public IDBAdapterForFreqConv? FreqConvDbAdapter { get; }

    /// <summary>
    /// Stores each argument as given, with no checks. Any of the nullable inputs may be null, and
    /// ConverterDataSource either falls back from ConverterData to MotorModuleData or leaves a
    /// value out when both are absent.
    /// </summary>
    public ConverterDataInputs(IConverterData? converterData, IMotorModuleData? motorModuleData, IFreqConvData? freqConvData,
        IConverterDimensioningCalculator? converterDimensioningCalculator, IMotorData4ConverterDimensioning? motorDataForConverterDimensioning, IDBAdapterForFreqConv freqConvDbAdapter)
    {
        ConverterData = converterData;
        MotorModuleData = motorModuleData;
        FreqConvData = freqConvData;
        ConverterDimensioningCalculator = converterDimensioningCalculator;
        MotorDataForConverterDimensioning = motorDataForConverterDimensioning;
        FreqConvDbAdapter = freqConvDbAdapter;
    }
}
