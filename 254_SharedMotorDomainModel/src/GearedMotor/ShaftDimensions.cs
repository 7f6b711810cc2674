/*
 * Mutable pair of optional shaft diameter and length values.
 */
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainModel.GearedMotor
{
	public struct ShaftDimensions
	{
		public SZDouble? Diameter { get; set; }

		public SZDouble? Length { get; set; }
	}
}
