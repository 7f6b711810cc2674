/*
 * Minimal WPF user control code-behind; the constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal;

public partial class EncoderEvaluationIntegratedDistributedView : UserControl
{
	public EncoderEvaluationIntegratedDistributedView()
	{
		InitializeComponent();
	}
}
