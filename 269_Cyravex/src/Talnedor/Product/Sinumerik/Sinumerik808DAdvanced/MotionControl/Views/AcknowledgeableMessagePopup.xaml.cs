using System.Diagnostics.CodeAnalysis;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Views;

/// <summary>
/// Interaction logic for AcknowledgeableMessagePopup.xaml
/// </summary>
public partial class AcknowledgeableMessagePopup : PopupControl
{
	/// <inheritdoc cref="AcknowledgeableMessagePopup" />
	public AcknowledgeableMessagePopup() => InitializeComponent();
}
