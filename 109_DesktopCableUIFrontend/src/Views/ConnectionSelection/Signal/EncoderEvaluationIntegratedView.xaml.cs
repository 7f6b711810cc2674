/*
 * Code-behind for a WPF user control; InitializeComponent in the constructor is its only logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal;
	
/// <summary>
/// Interaction logic for EncoderEvaluationIntegratedView.xaml
/// </summary>
public partial class EncoderEvaluationIntegratedView : UserControl
{
	public EncoderEvaluationIntegratedView()
	{
		InitializeComponent();
	}
}
