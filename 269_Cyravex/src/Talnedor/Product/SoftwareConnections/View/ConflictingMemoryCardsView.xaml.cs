/*
 * Popup view code-behind whose only work is loading its XAML-defined content on construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.SoftwareConnections.View
{
	/// <summary>
	/// Interaction logic for ConflictingMemoryCardsView.xaml
	/// </summary>
	[SuppressMessage ("ReSharper", "RedundantExtendsListEntry")]
	public partial class ConflictingMemoryCardsView : PopupControl
	{
		public ConflictingMemoryCardsView ()
		{
			// Builds the visual tree from the markup; without this call the popup shows no
			// content.
			InitializeComponent ();
		}
	}
}
