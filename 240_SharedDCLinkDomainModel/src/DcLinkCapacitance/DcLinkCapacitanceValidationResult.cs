using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Runtime.Serialization;

namespace Shared.DCLink.DomainModel.DcLinkCapacitance
{
    /// <summary>
    /// Resultado principal da validação de capacitância do dc-link.
    /// </summary>
    [Serializable]
    public sealed class DcLinkCapacitanceValidationResult : IEquatable<DcLinkCapacitanceValidationResult>, 
        ICloneable<DcLinkCapacitanceValidationResult>, ISerializable
    {
        /// <summary>
        /// Resultado da validação dos requisitos de capacitância.
        /// </summary>
        public ValidationResult RequiredCapacitanceResult { get; set; }

        /// <summary>
        /// Resultado da capacitância do dc-link.
        /// </summary>
        public ValidationResult DcLinkCapacitanceResult { get; set; }

        /// <summary>
        /// Resultado da validação da seleção dos módulos de capacitância.
        /// </summary>
        public ValidationResult SelectedCapacitorModulesResult { get; set; }

        /// <summary>
        /// Inicializa uam nova instância da classe <see cref="DcLinkCapacitanceValidationResult"/>.
        /// </summary>
        public DcLinkCapacitanceValidationResult()
        {

        }

        /// <summary>
        /// Inicializa uam nova instância da classe <see cref="DcLinkCapacitanceValidationResult"/> com os parâmetros 
        /// informados.
        /// </summary>
        /// <param name="requiredCapacitanceResult">Resultado da validação dos requisitos de capacitância.</param>
        /// <param name="dcLinkCapacitanceResult">Resultado da capacitância do dc-link.</param>
        /// <param name="selectedCapacitorModulesResult">Resultado da validação da seleção dos módulos
        /// de capacitância.</param>
        public DcLinkCapacitanceValidationResult(ValidationResult requiredCapacitanceResult,
            ValidationResult dcLinkCapacitanceResult, ValidationResult selectedCapacitorModulesResult)
        {
            // ValidationResult is an enum, so the parameterless constructor leaves each result at
            // the enum's default value rather than at Indeterminate.
            RequiredCapacitanceResult = requiredCapacitanceResult;
            DcLinkCapacitanceResult = dcLinkCapacitanceResult;
            SelectedCapacitorModulesResult = selectedCapacitorModulesResult;
        }

        /// <summary>
        /// Construtor para serialização.
        /// </summary>
        /// <param name="info">DAdos da serialização.</param>
        /// <param name="context">Contexto de streaming de dados.</param>
        public DcLinkCapacitanceValidationResult(SerializationInfo info, StreamingContext context)
        {
            // GetValue throws when the name is missing; the Indeterminate fallback applies only
            // when the stored value is null or not a ValidationResult.
            RequiredCapacitanceResult = info.GetValue(nameof(RequiredCapacitanceResult), typeof(ValidationResult)) as 
                                        ValidationResult? ?? ValidationResult.Unknown;

            DcLinkCapacitanceResult = info.GetValue(nameof(DcLinkCapacitanceResult), typeof(ValidationResult)) as
                                      ValidationResult? ?? ValidationResult.Unknown;

            SelectedCapacitorModulesResult = info.GetValue(nameof(SelectedCapacitorModulesResult),
                typeof(ValidationResult)) as ValidationResult? ?? ValidationResult.Unknown;
        }

        /// <summary>
        /// Determina se o objeto des-serializado é igual a instância atual.
        /// </summary>
        /// <param name="other">Objeto a testar.</param>
        /// <returns>Se os objetos são iguais.</returns>
        public bool Equals(DcLinkCapacitanceValidationResult other)
        {
            // Only the three results are compared; the order of the checks does not change the
            // outcome.
            return other != null && RequiredCapacitanceResult == other.RequiredCapacitanceResult &&
                   DcLinkCapacitanceResult == other.DcLinkCapacitanceResult &&
                   SelectedCapacitorModulesResult == other.SelectedCapacitorModulesResult;
        }

        /// <summary>
        /// Clona o objeto <see cref="DcLinkCapacitanceValidationResult"/>.
        /// </summary>
        /// <returns>Cópia do obejto <see cref="DcLinkCapacitanceValidationResult"/>.</returns>
        public DcLinkCapacitanceValidationResult Clone() => 
            new DcLinkCapacitanceValidationResult(RequiredCapacitanceResult, DcLinkCapacitanceResult,
                SelectedCapacitorModulesResult);

        /// <summary>
        /// Determina se o objeto des-serializado é igual a instância atual.
        /// </summary>
        /// <param name="obj">Objeto a testar.</param>
        /// <returns>Se os objetos são iguais.</returns>
        public override bool Equals(object? obj)
        {
            // The reference shortcut returns true before any field is compared; other types and
            // null return false.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is DcLinkCapacitanceValidationResult compare)) return false;

            return Equals(compare);
        }

        /// <summary>
        /// Recupera o hashcode do objeto.
        /// </summary>
        /// <returns>Hashcode do objeto.</returns>
        public override int GetHashCode() => HashCode.Combine(RequiredCapacitanceResult, DcLinkCapacitanceResult, 
            SelectedCapacitorModulesResult);

        /// <summary>
        /// Popula o objeto com todos os dados requeridos para serializar está instância do 
        /// <see cref="DcLinkCapacitanceValidationResult"/>.
        /// </summary>
        /// <param name="info">Objeto que segura todos os dados serializados da instância.</param>
        /// <param name="context">Contexto de stream das informações.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The names written here must match the ones read in the serialization constructor, or
            // those results come back wrong on reading.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(RequiredCapacitanceResult), RequiredCapacitanceResult, typeof(ValidationResult));
            info.AddValue(nameof(DcLinkCapacitanceResult), DcLinkCapacitanceResult, typeof(ValidationResult));
            info.AddValue(nameof(SelectedCapacitorModulesResult), SelectedCapacitorModulesResult, 
                typeof(ValidationResult));
        }
    }
}
