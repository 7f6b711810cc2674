using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.DomainModel
{
    /// <summary>
    /// Estrutura imutável que representa a soma dos valores de potências de um agrupamento de dados de potência.
    /// </summary>
    [Serializable]
    public sealed class SumOfPowerValues : EqualityComparerBase<SumOfPowerValues>, ICloneable<SumOfPowerValues>
    {
        /// <summary>
        /// Pico de potência de todos os axis.
        /// </summary>
        public double MaxPower { get; }

        /// <summary>
        /// Potência contínua de todos os axis.
        /// </summary>
        public double ContinuousPower { get; }

        /// <summary>
        /// Pico de potência regenerativa de todos os axis.
        /// </summary>
        public double RegenerativeMaxPower { get; }

        /// <summary>
        /// Potência contínua regenerativa de todos os axis.
        /// </summary>
        public double RegenerativeContinuousPower { get; }

        /// <summary>
        /// Pico de potência adicional.
        /// </summary>
        public double? AdditionalMaxPower { get; }

        /// <summary>
        /// Potência contínua adicional.
        /// </summary>
        public double? AdditionalContinuousPower { get; }

        /// <summary>
        /// Potência emergência pico.
        /// </summary>
        public double? EmergencyMaxPower { get; }

        /// <summary>
        /// Potência mecânica contínua.
        /// </summary>
        public double? ContinuousMechanicalPower { get; }

        /// <summary>
        /// Construtor usado em desserialização
        /// </summary>
        /// <param name="maxPower">Potência de pico</param>
        /// <param name="continuousPower">Potência contínua</param>
        /// <param name="regenerativeMaxPower">Pico de potência regenerativa</param>
        /// <param name="regenerativeContinuousPower">Potência continua regenerativa</param>
        /// <param name="additionalMaxPower">Pico de potência adicional</param>
        /// <param name="additionalContinuousPower">Potência contínua adicional</param>
        /// <param name="emergencyMaxPower">Potência emergência pico</param>
        /// <param name="continuousMechanicalPower">Potência mecânica contínua</param>
        [JsonConstructor]
        public SumOfPowerValues(double maxPower, double continuousPower, double regenerativeMaxPower,
            double regenerativeContinuousPower, double? additionalMaxPower, double? additionalContinuousPower,
            double? emergencyMaxPower, double? continuousMechanicalPower)
            // ReSharper disable once IntroduceOptionalParameters.Global
            : this(maxPower, continuousPower, regenerativeMaxPower, regenerativeContinuousPower, additionalMaxPower,
                  additionalContinuousPower)
        {
            // The constructor chain runs the four-value and six-value constructors first, so all
            // eight properties are set by the time this body runs.
            EmergencyMaxPower = emergencyMaxPower;
            ContinuousMechanicalPower = continuousMechanicalPower;
        }

        /// <summary>
        /// Construtor para bak-casting.
        /// </summary>
        /// <param name="maxPower">Potência de pico</param>
        /// <param name="continuousPower">Potência contínua</param>
        /// <param name="regenerativeMaxPower">Pico de potência regenerativa</param>
        /// <param name="regenerativeContinuousPower">Potência continua regenerativa</param>
        /// <param name="additionalMaxPower">Pico de potência adicional</param>
        /// <param name="additionalContinuousPower">Potência contínua adicional</param>
        public SumOfPowerValues(double maxPower, double continuousPower, double regenerativeMaxPower,
            double regenerativeContinuousPower, double? additionalMaxPower, double? additionalContinuousPower)
            // ReSharper disable once IntroduceOptionalParameters.Global
            : this(maxPower, continuousPower, regenerativeMaxPower, regenerativeContinuousPower)
        {
            // Additional powers stay null when the four-value constructor is used; Equals treats
            // null and zero as different values.
            AdditionalMaxPower = additionalMaxPower;
            AdditionalContinuousPower = additionalContinuousPower;
        }

        /// <summary>
        /// Construtor para serialização.
        /// </summary>
        /// <param name="maxPower">Potência de pico</param>
        /// <param name="continuousPower">Potência contínua</param>
        /// <param name="regenerativeMaxPower">Pico de potência regenerativa</param>
        /// <param name="regenerativeContinuousPower">Potência continua regenerativa</param>
        public SumOfPowerValues(double maxPower, double continuousPower, double regenerativeMaxPower,
            double regenerativeContinuousPower)
        {
            // These four sums are always set; the four nullable values keep their default of null
            // unless a longer constructor supplies them.
            MaxPower = maxPower;
            ContinuousPower = continuousPower;
            RegenerativeMaxPower = regenerativeMaxPower;
            RegenerativeContinuousPower = regenerativeContinuousPower;
        }

        /// <summary>
        /// Clona o objeto.
        /// </summary>
        /// <returns>Objeto <see cref="SumOfPowerValues"/> clonado.</returns>
        public SumOfPowerValues Clone() 
            => new(
                MaxPower,
                ContinuousPower,
                RegenerativeMaxPower,
                RegenerativeContinuousPower,
                AdditionalMaxPower,
                AdditionalContinuousPower,
                EmergencyMaxPower,
                ContinuousMechanicalPower);

        /// <summary>
        /// The type check lets a subclass pass, but the class is sealed, so in practice only
        /// SumOfPowerValues instances reach the typed Equals.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is SumOfPowerValues compare)) return false;

            return Equals(compare);
        }

        /// <summary>
        /// All eight values feed the hash, matching the eight fields compared in Equals; a new
        /// property must be added to both.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(
                MaxPower, 
                ContinuousPower, 
                RegenerativeMaxPower, 
                RegenerativeContinuousPower,
                AdditionalMaxPower,
                AdditionalContinuousPower,
                EmergencyMaxPower,
                ContinuousMechanicalPower);

        /// <summary>
        /// double.Equals treats NaN as equal to NaN, unlike ==, so two sums that both hold NaN
        /// still compare equal and hash alike.
        /// </summary>
        public bool Equals(SumOfPowerValues? other)
        {
            if (other == null) return false;
            
            return other.MaxPower.Equals(MaxPower) &&
                   other.ContinuousPower.Equals(ContinuousPower) &&
                   other.RegenerativeMaxPower.Equals(RegenerativeMaxPower) &&
                   other.RegenerativeContinuousPower.Equals(RegenerativeContinuousPower) &&
                   other.AdditionalMaxPower.Equals(AdditionalMaxPower) &&
                   other.AdditionalContinuousPower.Equals(AdditionalContinuousPower) &&
                   other.EmergencyMaxPower.Equals(EmergencyMaxPower) &&
                   other.ContinuousMechanicalPower.Equals(ContinuousMechanicalPower);
        }
    }
}
