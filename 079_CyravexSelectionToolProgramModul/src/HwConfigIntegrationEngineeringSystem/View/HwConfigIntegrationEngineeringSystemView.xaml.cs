/*
 * Code-behind for the user control of the engineering-system integration dialog; the constructor
 * just loads its XAML-defined content.
 */
using Cyravex.Base.Prism.SelectionTool.Messages;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigIntegrationEngineeringSystem.View
{
    /// <summary>
    /// Interaction logic for HwConfigIntegrationEngineeringSystemView.xaml
    /// </summary>
    public partial class HwConfigIntegrationEngineeringSystemView : UserControl
    {
        public HwConfigIntegrationEngineeringSystemView()
        {
            InitializeComponent();
        }
    }
}
