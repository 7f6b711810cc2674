/*
 * Code-behind for a supply user control. When its supply voltage input is initialized, and each
 * time the mouse enters that input, the control reads the input's Value and discards it, so only
 * the getter's own effects matter.
 */
using System;
using System.Windows.Controls;

namespace Desktop.Axis.UI.Frontend.Views.PortfolioSelectionExtraLowVoltage.SubViews
{
    /// <summary>
    /// Interaction logic for ExtraLowVoltageSupply.xaml
    /// </summary>
    public partial class ExtraLowVoltageSupply : UserControl
    {
        public ExtraLowVoltageSupply()
        {
            InitializeComponent();
            // Both handlers are attached after InitializeComponent, once the named input exists.
            ThePermanentlyDivergentSupplyVoltageInput.Initialized += TheTerminalVoltageInput_Initialized;
            ThePermanentlyDivergentSupplyVoltageInput.MouseEnter += TheTerminalVoltageInput_MouseEnter;
        }

        private void TheTerminalVoltageInput_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var _ = ThePermanentlyDivergentSupplyVoltageInput.Value;
        }

        private void TheTerminalVoltageInput_Initialized(object sender, EventArgs e)
        {
            var _ = ThePermanentlyDivergentSupplyVoltageInput.Value;
        }
    }
}
