/*
 * Code-behind for a WPF user control whose constructor builds its visual tree from the paired
 * XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Ccf.Iso;

public partial class EstimateCcfPointsDialogView : UserControl
{
	public EstimateCcfPointsDialogView( )
	{
		InitializeComponent();
	}
}
