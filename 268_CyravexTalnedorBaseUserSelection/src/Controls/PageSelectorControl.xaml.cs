/*
 * Code-behind for a WPF user control. Its only logic is the constructor, which builds the control
 * from its XAML markup.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Windows.Prism;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Controls
{
    /// <summary>
    /// Interaction logic for PageSelectorControl.xaml
    /// </summary>
    [SuppressMessage("Design", "CA1010:Generic interface should also be implemented", Justification = "No needs to derive one more time")]
    public partial class PageSelectorControl : UserControl
    {
        public PageSelectorControl()
        {
            // InitializeComponent is generated from the XAML and creates the element tree.
            // Elements named in the markup stay null until it has run.
            InitializeComponent();
        }
    }
}
