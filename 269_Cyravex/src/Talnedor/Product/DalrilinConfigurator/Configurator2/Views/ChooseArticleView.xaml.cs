/*
 * Popup view whose content and layout are declared entirely in its XAML.
 */
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.Views;

public partial class ChooseArticleView : PopupControl
{
	public ChooseArticleView()
	{
		InitializeComponent();
	}
}
