using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;
using System;
using System.Runtime.Serialization;

namespace Shared.DCLink.DomainModel.DcLinkCapacitance
{
    /// <summary>
    /// Flags de validação para a validação do dc-link.
    /// </summary>
    [Serializable]
    public class DcLinkCapacitanceValidationFlags : ValidationFlagsBase, ICloneable<DcLinkCapacitanceValidationFlags>,
        ISerializable
    {
        /// <summary>
        /// Módulo de motor não compatível.
        /// </summary>
        public bool IncompatibleMotorModule { get; set; }

        /// <summary>
        /// Módulo de linha não compatível.
        /// </summary>
        public bool IncompatibleLineModule { get; set; }

        /// <summary>
        /// Módulos de capacitância em excesso.
        /// </summary>
        public bool ExcessCapacitorModules { get; set; }

        /// <summary>
        /// Capacitância do dc-link insuficiente.
        /// </summary>
        public bool InsufficientDcLinkCapacitance { get; set; }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DcLinkCapacitanceValidationFlags"/> com valores 
        /// indeterminados.
        /// </summary>
        public DcLinkCapacitanceValidationFlags()
        {
            // All flags start as false, meaning no problem has been detected yet.
            IncompatibleMotorModule = false;
            IncompatibleLineModule = false;
            ExcessCapacitorModules = false;
            InsufficientDcLinkCapacitance = false;
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="DcLinkCapacitanceValidationFlags"/> com os parâmetros informados.
        /// </summary>
        /// <param name="incompatibleMotorModule">Módulo de motor não compatível.</param>
        /// <param name="incompatibleLineModule">Módulo de linha não compatível.</param>
        /// <param name="excessCapacitorModules">Módulos de capacitância em excesso.</param>
        /// <param name="insufficientDcLinkCapacitance">Capacitância do dc-link insuficiente.</param>
        public DcLinkCapacitanceValidationFlags(bool incompatibleMotorModule, bool incompatibleLineModule,
            bool excessCapacitorModules, bool insufficientDcLinkCapacitance)
        {
            IncompatibleMotorModule = incompatibleMotorModule;
            IncompatibleLineModule = incompatibleLineModule;
            ExcessCapacitorModules = excessCapacitorModules;
            InsufficientDcLinkCapacitance = insufficientDcLinkCapacitance;
        }

        /// <summary>
        /// COnstrutor para serialização.
        /// </summary>
        /// <param name="info">DAdos da serialização.</param>
        /// <param name="context">Contexto de streaming de dados.</param>
        /// <exception cref="ArgumentNullException"></exception>
        protected DcLinkCapacitanceValidationFlags(SerializationInfo info, StreamingContext context)
        {
            // Serialization cannot go on without the info container, so a null value is rejected
            // before any field is read.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // GetValue throws when the name is missing, so the fallback to false applies only when
            // the stored value is null or not a bool.
            IncompatibleMotorModule = info.GetValue(nameof(IncompatibleMotorModule), typeof(bool)) as bool? ?? false;
            IncompatibleLineModule = info.GetValue(nameof(IncompatibleLineModule), typeof(bool)) as bool? ?? false;
            ExcessCapacitorModules = info.GetValue(nameof(ExcessCapacitorModules), typeof(bool)) as bool? ?? false;
            InsufficientDcLinkCapacitance =
                info.GetValue(nameof(InsufficientDcLinkCapacitance), typeof(bool)) as bool? ?? false;
        }

        /// <summary>
        /// Clona o objeto <see cref="DcLinkCapacitanceValidationFlags"/>.
        /// </summary>
        /// <returns>Cópia do obejto <see cref="DcLinkCapacitanceValidationFlags"/>.</returns>
        public DcLinkCapacitanceValidationFlags Clone()
        {
            return new DcLinkCapacitanceValidationFlags(IncompatibleMotorModule, IncompatibleLineModule,
                ExcessCapacitorModules, InsufficientDcLinkCapacitance);
        }

        /// <summary>
        /// Determina se o objeto des-serializado é igual a instância atual.
        /// </summary>
        /// <param name="obj">Objeto a testar.</param>
        /// <returns>Se os objetos são iguais.</returns>
        public override bool Equals(object? obj)
        {
            // All four flags must match; the state inherited from the base class is not part of
            // the comparison.
            return obj is DcLinkCapacitanceValidationFlags flags &&
                   IncompatibleMotorModule == flags.IncompatibleMotorModule &&
                   IncompatibleLineModule == flags.IncompatibleLineModule &&
                   ExcessCapacitorModules == flags.ExcessCapacitorModules &&
                   InsufficientDcLinkCapacitance == flags.InsufficientDcLinkCapacitance;
        }

        /// <summary>
        /// Recupera o hashcode do objeto.
        /// </summary>
        /// <returns>Hashcode do objeto.</returns>
        public override int GetHashCode()
        {
            // The same four flags as in Equals feed the hash, so equal objects give equal hashes.
            var hash = new HashCode();
            hash.Add(IncompatibleMotorModule);
            hash.Add(IncompatibleLineModule);
            hash.Add(ExcessCapacitorModules);
            hash.Add(InsufficientDcLinkCapacitance);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Popula o objeto com todos os dados requeridos para serializar está instância do 
        /// <see cref="DcLinkCapacitanceValidationFlags"/>.
        /// </summary>
        /// <param name="info">Objeto que segura todos os dados serializados da instância.</param>
        /// <param name="context">Contexto de stream das informações.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // The names written here must match the ones read in the serialization constructor,
            // otherwise deserialization fails.
            info.AddValue(nameof(IncompatibleMotorModule), IncompatibleMotorModule, typeof(bool));
            info.AddValue(nameof(IncompatibleLineModule), IncompatibleLineModule, typeof(bool));
            info.AddValue(nameof(ExcessCapacitorModules), ExcessCapacitorModules, typeof(bool));
            info.AddValue(nameof(InsufficientDcLinkCapacitance), InsufficientDcLinkCapacitance, typeof(bool));
        }
    }
}
