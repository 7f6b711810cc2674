using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using static Shared.Common.DomainModel.ObjectExtensions;

namespace Shared.DCLink.DomainModel
{
    /// <summary>
    /// Classe que armazena informações referentes à lista de axis para agrupamento de potências.
    /// </summary>
    public class PowerGroupAxisInfo : EqualityComparerBase<PowerGroupAxisInfo>, ICloneable<PowerGroupAxisInfo>
    {
        /// <summary>
        /// Id do eixo
        /// </summary>
        public string AxisId { get; }

        /// <summary>
        /// Nome do eixo
        /// </summary>
        public string AxisName { get; }

        /// <summary>
        /// Curva de potência da axis
        /// </summary>
        public IEnumerable<CurvePoint2D>? PowerCurve { get; }
        
        /// <summary>
        /// Dados de potência da axis
        /// </summary>
        public PowerData? PowerData { get; }

        /// <summary>
        /// Construtor inicializa uma nova instância da classe <see cref="PowerGroupAxisInfo"/>.
        /// </summary>
        /// <param name="axisId">Id do eixo</param>
        /// <param name="axisName">Nome do eixo</param>
        /// <param name="powerCurve">Curva de potência utilizada no calculo.</param>
        /// <param name="powerData">Dados de potência da axis</param>
        public PowerGroupAxisInfo(string axisId, string axisName, IEnumerable<CurvePoint2D>? powerCurve, PowerData? powerData)
        {
            // The references are stored as given, so a caller that later changes the passed curve
            // changes this instance too; Clone copies the curve and the power data.
            AxisId = axisId;
            AxisName = axisName;
            PowerCurve = powerCurve;
            PowerData = powerData;
        }

        /// <summary>
        /// Clone
        /// </summary>
        public PowerGroupAxisInfo Clone() 
            => new(
                AxisId, 
                AxisName,
                PowerCurve.CloneEnumerable(),
                PowerData.CloneSafe());

        /// <summary>
        /// Equality compares the curve point by point in order, so two axes with the same points in
        /// a different order are not equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is PowerGroupAxisInfo compare)) return false;

            return AxisId == compare.AxisId &&
                   AxisName == compare.AxisName && 
                   PowerCurve.SequenceEqualSafe(compare.PowerCurve) && 
                   this.PowerData.ObjectsEqual(compare.PowerData);
        }

        /// <summary>
        /// The hash takes the curve as a whole sequence so that it agrees with the ordered
        /// comparison in Equals.
        /// </summary>
        public override int GetHashCode() 
            => HashCode.Combine(AxisId, AxisName, PowerCurve.GetEnumerableHashCode(), PowerData);
    }
}
