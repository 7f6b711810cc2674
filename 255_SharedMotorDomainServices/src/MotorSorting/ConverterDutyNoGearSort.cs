using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.MotorSorting
{
	/// <summary>
	/// Provides methods to sort lists and collections with Motor-entities.
	/// </summary>
	public class ConverterDutyNoGearSort : IMotorListSort
	{
		#region Implementation of IMotorListSort

		/// <summary>
		/// Sorts a given enumerable sequence.
		/// </summary>
		/// <typeparam name="T">
		/// This has to be <see cref="MotorBaseTypeData"/> or <see cref="MotorProductData"/> . If it is neither, than the <see cref="sequence"/> will not be sorted.
		/// </typeparam>
		/// <param name="criteria">The desired criteria to sort by, here: only SortingCriteria.None is valid, because gears are not sortable.</param>
		/// <param name="sequence">The sequence to be sorted.</param>
		public IOrderedEnumerable<T> Sort<T>
			(SortingCriteria criteria, IEnumerable<T> sequence) where T : IMotorListSortable
		{
			// The type test is on the sequence, so a mixed IEnumerable<IMotorListSortable> falls
			// through to NotAvailableSort.
			if (sequence is IEnumerable<MotorBaseTypeData>)
				return (IOrderedEnumerable<T>) SortBaseTypeData(criteria, sequence as IEnumerable<MotorBaseTypeData>);
			else if (sequence is IEnumerable<MotorProductData>)
				return (IOrderedEnumerable<T>) SortProductData(criteria, sequence as IEnumerable<MotorProductData>);
			else
				return new NotAvailableSort().Sort(criteria, sequence);
		}

		/// <summary>
		/// criteria is ignored; sorting is always shaft height, then rated power, then rated speed,
		/// all ascending.
		/// </summary>
		private static IOrderedEnumerable<MotorBaseTypeData> SortBaseTypeData(SortingCriteria criteria, IEnumerable<MotorBaseTypeData> seq)
		{
			return
				seq.OrderBy(x => x.ShaftHeight)
					.ThenBy(x => x.RatedPower)
					.ThenBy(x => x.RatedSpeed);
		}

		private static IOrderedEnumerable<MotorProductData> SortProductData(SortingCriteria criteria, IEnumerable<MotorProductData> seq)
		{
			return
				seq.OrderBy(x => x.BasicData.ShaftHeight)
					.ThenBy(x => x.OperationalData?.RatedPower)
					.ThenBy(x => x.OperationalData?.RatedSpeed);
		}

		#endregion
	}
}
