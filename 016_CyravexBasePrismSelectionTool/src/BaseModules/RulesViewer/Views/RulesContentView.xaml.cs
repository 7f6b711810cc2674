/*
 * Code-behind for a user control whose content and layout are all defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views
{
	public partial class RulesContentView : UserControl
	{
		#region Constructors

		public RulesContentView()
		{
			InitializeComponent();
		}

		#endregion Constructors
	}
}
