/*
 * Code-behind for a WPF user control whose layout is defined in its XAML; it adds no logic beyond
 * loading that markup.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Controls;

using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SoftwarePackageConfigurator.Views
{
	/// <summary>
	/// Interaktionslogik für SoftwarePackagesConfiguratorMasterView.xaml
	/// </summary>
	public partial class SoftwarePackagesConfiguratorMasterView : UserControl
	{
		public SoftwarePackagesConfiguratorMasterView()
		{
			// Builds the XAML-declared content; any named elements stay null until this call has
			// run.
			this.InitializeComponent();
		}
	}
}
