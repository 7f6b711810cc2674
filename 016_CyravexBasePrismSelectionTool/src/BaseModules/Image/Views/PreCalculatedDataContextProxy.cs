using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using System.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views
{
    /// <summary>
    /// Class used as type for the <see cref="PreCalculatedGraphicViewModel"/> DataContext to be available in the <see cref="Cyravex.Base.Prism.SelectionTool.BaseModules.Image.Views.PreCalculatedGraphicsControl"/>'s visual tree.
    /// This is necessary to access the DataContext of the <see cref="PreCalculatedGraphicsControl"/> for its <see cref="PreCalculatedGraphicsControl.ArrangeOverride"/> method and because the PreCalcGraphic template is not available in its visual tree.
    /// </summary>
    internal class PreCalculatedDataContextProxy : Freezable
    {
        #region fields
        /// <summary>
        /// The default value is null, so Data stays null until a binding supplies the view model.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(PreCalculatedGraphicViewModel), typeof(PreCalculatedDataContextProxy), new UIPropertyMetadata(null));
        #endregion fields

        #region properties
        public PreCalculatedGraphicViewModel Data
        {
            get { return (PreCalculatedGraphicViewModel)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// Freezable requires this override; WPF calls it when cloning or freezing the proxy, so it
        /// must return a new instance of this exact type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new PreCalculatedDataContextProxy();
        }
        #endregion methods
    }
}
