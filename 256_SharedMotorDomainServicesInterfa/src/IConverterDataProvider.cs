using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Threading;


namespace Shared.Motor.DomainServices.Interfaces
{
    /// <summary>
    /// Interface for accessing all needed data of converter
    /// </summary>
    public interface IConverterDataProvider:ICloneable<IConverterDataProvider>
    {
        /// <summary>
        /// Checks if a converter is selected
        /// Integrated converter is also a choosen converter
        /// </summary>
        /// <returns></returns>
        bool IsConverterSelected();

        /// <summary>
        /// Returns the CalculatedVoltages for the specified converterSeriesId
        /// </summary>
        CalculatedVoltages GetVoltagesForConverterSeriesId(int? converterSeriesId = null);

        /// <summary>
        ///  Gets the required infeed power, returns null when no converter is selected, or the power is zero or negative
        /// </summary>
        /// <param name="maximumMotorPower"></param>
        /// <param name="maximumRegenerativeMotorPower"></param>
        /// <returns></returns>
        public (double? infeedPowerMotoring, double? infeedPowerGenerating) GetRequiredInfeedPower(double? maximumMotorPower, double? maximumRegenerativeMotorPower);

        /// <summary>
        /// Returns max dclink voltage
        /// </summary>
        /// <param name="converterSeriesId"></param>
        /// <returns></returns>
        public double GetMaxDCLinkVoltage(int? converterSeriesId);

        /// <summary>
        /// returns true if specified converterSeriesId is availble. This Method is needed, if converter is optional input.
        /// </summary>
        /// <param name="converterSeriesId"></param>
        /// <returns></returns>
        public bool IsConverterSeriesAvailable(int converterSeriesId);

        /// <summary>
        /// Returns the selected ConverterSeriesId - if available
        /// </summary>
        public int? GetSelectedConverterSeriesId();

        /// <summary>
        /// Returns ConverterSeriesId for a given combination of Converter or PMs, returns null if combination cant produce a valid ConverterSeriesId.
        /// </summary>
        /// <returns>Converter SeriesId or null if combination is invalid</returns>
        public int? GetConverterSeriesIdForCombination();

        /// <summary>
        /// Gets the rated power of the selected converter.
        /// </summary>
        /// <returns></returns>
        public SZDouble? GetRatedPowerOfSelectedConverter();

        /// <summary>
        /// Gets the frame size of the selected converter.
        ///
        /// This can only be calculated, when CU is already selected (that why is a string) and if isn't available, returns null.
        /// </summary>
        /// <returns>frame size of the converter or null if CU isn't selected yet</returns>
        public string GetFrameSizeOfSelectedConverter();

        /// <summary>
        /// Method to retrieve integrated converter data. Implementation is based on the selected motor order number. If that number == numberFastResearch, it calls a method 
        /// to get default integrated converter data. Otherwise the data is retrieved from combination data container.
        /// </summary>
        /// <returns> Integrated converter data or null if data was not found </returns>
        public IntegratedConverterData GetIntegratedConverterData(string orderNumber);

        /// <summary>
        /// Returns the relevant Converter Series Infos for retrieval of relevant converters.
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<ConverterSeriesInfo> GetRelevantConverterSeriesInfos();

        /// <summary>
        /// Returns an interface which contain all existing converter and PM OrderNumber above the selected CU
        /// </summary>
        /// <returns></returns>
        public IOrderNumbersForOptionCombinationValidation GetOrderNumbersForOptionCombinationValidation(CancellationToken cancellationToken);
    }
}
