/*
 * Constructing this user control loads the controls declared in its paired XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Estimations.Dc;

public partial class EstimateDcDialogView : UserControl
{
	public EstimateDcDialogView( )
	{
		InitializeComponent();
	}
}
