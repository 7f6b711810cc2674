/*
 * Hosts the drive system dimensioning screen. Each time it loads, it hands the motor requirements,
 * dim specs and selected base type views to the improve-view-space button inside the base type
 * list. That list expands them on select or double click.
 */
#region Using
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Views;
using Desktop.Motor.UI.Frontend.Common.Views;


#endregion

namespace Desktop.Motor.UI.Frontend.DriveSystemViews
{
	/// <summary>
	/// Allows to configure a drive system dimensioning.
	/// </summary>
	public partial class DimensioningView
	{
		public DimensioningView()
		{
			InitializeComponent();
            Loaded += (view, viewArgs) =>
            {
				Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Closing += (sender, e) => {
                    };
                }             
                TheBaseTypeListView.TheImproveViewSpaceButton.InitializeViews(new List<IExpandableView> { TheMotorRequirementsView,TheDimSpecsView, TheSelectedBaseTypeView});
            };
		}
	}
}
