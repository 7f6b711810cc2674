/*
 * A column for one Module with its image area. Its SubModules are columns of the same type, so
 * columns nest as a tree.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls
{
    internal interface IModuleColumn : IColumn
    {
        IGraphicPresenterArea Image { get; }

        Module Module { get; }

        IEnumerable<IModuleColumn> SubModules { get; }

        /// <summary>
        /// Register and Unregister take the same handler type, so a caller keeps its delegate to
        /// pass to both.
        /// </summary>
        void RegisterPropertyChangedHandler(PropertyChangedEventHandler onPropertyChangedCallBack);
        void UnregisterPropertyChangedHandler(PropertyChangedEventHandler onPropertyChangedCallBack);
    }
}
