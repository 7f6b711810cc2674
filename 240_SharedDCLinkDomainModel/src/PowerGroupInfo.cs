using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using static Shared.Common.DomainModel.ObjectExtensions;

namespace Shared.DCLink.DomainModel
{
    /// <summary>
    /// Classe que armazena informações referentes a construção de potências de um grupo de axis.
    /// </summary>
    public sealed class PowerGroupInfo : EqualityComparerBase<PowerGroupInfo>, ICloneable<PowerGroupInfo>
    {
        /// <summary>
        /// Id do grupo
        /// </summary>
        public int GroupId { get; }

        /// <summary>
        /// Lista com os ids dos eixos que pertencem ao grupo
        /// </summary>
        public IEnumerable<string> AxisIds { get; }

        /// <summary>
        /// Fatores utilizados para cálculo de potência no grupo
        /// </summary>
        public PowerFactors PowerFactors { get; }

        /// <summary>
        /// Método utilizado pelo grupo para construção das potências
        /// </summary>
        public PowerCalculationMethod CalculationMethod { get; }

        /// <summary>
        /// Construtor que inicializa uma nova instância da classe <see cref="PowerGroupInfo"/>.
        /// </summary>
        /// <param name="groupId">Id do grupo</param>
        /// <param name="axisIds">Ids dos eixos que fazem parte do grupo</param>
        /// <param name="powerFactors">Fatores de configuração da potência</param>
        /// <param name="calculationMethod">Método de cálculo de agrupamento</param>
        public PowerGroupInfo(int groupId, IEnumerable<string> axisIds, PowerFactors powerFactors, 
            PowerCalculationMethod calculationMethod)
        {
            // The axis list is kept by reference, so changes the caller makes to the list after
            // construction show up in this group.
            GroupId = groupId;
            AxisIds = axisIds;
            PowerFactors = powerFactors;
            CalculationMethod = calculationMethod;
        }

        /// <summary>
        /// Clone builds a new list of ids and clones the factors, so changing the copy never
        /// touches the original group.
        /// </summary>
        public PowerGroupInfo Clone() => new(GroupId, new List<string>(AxisIds), PowerFactors.Clone(), CalculationMethod);

        public override bool Equals(object? obj)
        {
            // Unlike the other types here there is no reference shortcut, and a null or foreign
            // type falls out through the failed cast.
            PowerGroupInfo? compare = obj as PowerGroupInfo;
            if (compare == null) return false;

            // Axis ids are compared in order, so the same axes listed in another order make the
            // groups unequal.
            return GroupId == compare.GroupId &&
                   AxisIds.SequenceEqualSafe(compare.AxisIds) &&
                   PowerFactors.Equals(compare.PowerFactors) &&
                   CalculationMethod.Equals(compare.CalculationMethod);
        }

        public override int GetHashCode() => HashCode.Combine(GroupId, AxisIds.GetEnumerableHashCode(), 
            PowerFactors, CalculationMethod);
    }


}
