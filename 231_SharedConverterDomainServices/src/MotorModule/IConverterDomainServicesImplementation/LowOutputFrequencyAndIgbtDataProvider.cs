using System.Collections.Generic;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Common.DomainModel;
using Shared.Converter.DomainServices.IConverterDomainServicesImplementation;

namespace Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation
{
    /// <summary>
    /// Implements the domain service for reading/transmitting data for the computation of low output frequency deratings
    /// and igbt derating curves
    /// </summary>
    public sealed class LowOutputFrequencyAndIgbtDataProvider : BaseLowOutputFrequencyAndIgbtDataProvider, System.IEquatable<LowOutputFrequencyAndIgbtDataProvider>
    {
        private readonly IDBAdapterForMotorModules _dbAdapterForMoMo;

        /// <summary>
        /// instantiates a new object of the class <see cref="LowOutputFrequencyAndIgbtDataProvider"/>
        /// </summary>
        /// <param name="dbAdapterForMoMo"></param>
        /// <param name="converterData"></param>
        /// <param name="motorData"></param>
        public LowOutputFrequencyAndIgbtDataProvider(IDBAdapterForMotorModules dbAdapterForMoMo, IConverterDataProvider converterData, IMotorData4ConverterDimensioning motorData) :
            base(converterData, motorData)
        {
            _dbAdapterForMoMo = dbAdapterForMoMo;
        }

        /// <summary>
        /// Get low output frequency deratings of a certain igbt type
        /// </summary>
        /// <param name="igbtType">choosen igbt type</param>
        /// <returns>all low output frequency deratings of the given type stored in the DB</returns>
        protected override IReadOnlyList<LowOutputFrequencyDeratingData> GetLowOutputFrequencyDeratingByIgbtType(int igbtType)
        {
            // The adapter's result is returned as it stands, without filtering or caching on this
            // side.
            return _dbAdapterForMoMo.GetLowOutputFrequencyDeratingByIgbtType(igbtType);
        }

        /// <summary>
        /// Get igbt derating curves of a certain igbt type
        /// </summary>
        /// <param name="igbtType">choosen igbt type</param>
        /// <returns>all igbt derating curves of the given type stored in the DB</returns>
        protected override IgbtDeratingCurves GetIgbtDeratingCurvesByType(int igbtType)
        {
            return _dbAdapterForMoMo.GetIgbtDeratingCurvesByType(igbtType);
        }

        /// <inheritdoc />
        public override ILowOutputFrequencyAndIgbtDataProvider Clone()
        {
            // The database adapter instance is handed to the clone as it stands, while both data
            // objects go through CloneSafe. The casts throw InvalidCastException if either object
            // does not implement the matching ICloneable interface.
            return new LowOutputFrequencyAndIgbtDataProvider(_dbAdapterForMoMo, ((ICloneable<IConverterDataProvider>)ConverterData).CloneSafe(), ((ICloneable<IMotorData4ConverterDimensioning>)MotorData).CloneSafe());
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // A null argument or one of another type becomes null here and so yields false.
            return Equals(obj as LowOutputFrequencyAndIgbtDataProvider);
        }

        /// <inheritdoc />
        public bool Equals(LowOutputFrequencyAndIgbtDataProvider other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality looks only at converter and motor data. The database adapter is left out,
            // so two providers over different adapters can compare equal.
            if (!ObjectExtensions.ObjectsEqual(ConverterData, other.ConverterData))
            {
                return false;
            }
            if (!ObjectExtensions.ObjectsEqual(MotorData, other.MotorData))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // This hashes the same two members Equals compares, so equal providers keep equal hash
            // codes. Change both together.
            return System.HashCode.Combine(ConverterData, MotorData);
        }
    }
}
