/*
 * Holds the converter-side inputs of a ramp-up calculation as read-only values that are fixed once
 * by the constructor. The nullable members let a caller leave the cooling method, IP protection,
 * mains phases, mains frequency and reference voltage unset. A flag named for taking the converter
 * from persistence travels with them.
 */
using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Commons.RampUp
{
    public class RampUpConverterInputData
    {
        /// <summary>
        /// No argument is checked, so null strings and null values pass straight through to the
        /// properties.
        /// </summary>
        public RampUpConverterInputData(
            bool useConverterFromPersistence,
            string orderNumber,
            int converterSeriesId,
            string shortOptions,
            int? coolingMethod,
            int? ipProtection,
            int? mainPhases,
            int? mainsFrequency,
            SZDouble? referenceVoltage)
        {
            UseConverterFromPersistence = useConverterFromPersistence;
            OrderNumber = orderNumber;
            ShortOptions = shortOptions;
            ConverterSeriesId = converterSeriesId;
            CoolingMethod = coolingMethod;
            IpProtection = ipProtection;
            MainPhases = mainPhases;
            MainsFrequency = mainsFrequency;
            ReferenceVoltage = referenceVoltage;
        }

        public bool UseConverterFromPersistence { get; }

        public string OrderNumber { get; }

        public int ConverterSeriesId { get; }

        /// <summary>
        /// Specifies the configuration bits of the converter.
        /// </summary>
        public string ShortOptions { get; }

        public int? CoolingMethod { get; }

        public int? IpProtection { get; }

        public int? MainPhases { get; }

        public int? MainsFrequency { get; }

        /// <summary>
        /// Null means no reference voltage was given, and it stays null; nothing here supplies a
        /// default.
        /// </summary>
        public SZDouble? ReferenceVoltage { get; }
    }
}
