/*
 * Holds one search hit for display: Mlfb, text, price, selectability, note, type and a
 * foreign-product flag, all plain auto-properties that raise no change notification. ToString
 * leaves out Price, which the debugger display includes.
 */
using Cyravex.Windows.Prism;
using System.Diagnostics;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels
{
	[DebuggerDisplay("Mlfb={Mlfb}, Text={Text}, Price={Price}, Selectable={Selectable}, Note={Note}, Type={Type}")]
	public class SearchResultViewModel : ViewModelBase
	{
		public bool IsForeignProduct
		{
			get; set;
		}
		public string Mlfb
		{
			get; set;
		}
		public string Note
		{
			get; set;
		}
		public double Price
		{
			get; set;
		}
		public bool Selectable
		{
			get; set;
		}
		public string Text
		{
			get; set;
		}
		public string Type
		{
			get; set;
		}
		
		public override string ToString()
		{
			return $"Mlfb={Mlfb}, Text={Text}, Selectable={Selectable}, Note={Note}, Type={Type}";
		}
	}
}
