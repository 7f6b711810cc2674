using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
	public class PeripheryModel
	{
		public List<PeripheryItemModel> SelectedPeripheryAndAccessories { get; set; } = new List<PeripheryItemModel>();

		public int GetPeripheryCount(string mlfb)
		{
			// Counts entries with an exact Mlfb match; for example, three entries sharing one Mlfb
			// give 3.
			return SelectedPeripheryAndAccessories.Count(p => p.Mlfb == mlfb);
		}
	}
}
