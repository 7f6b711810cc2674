// Missing class of the safety-evaluation plug-in (written from the report's AreasFunctionObject): binds a rendered control to its view model.
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing
{
    /// <summary>
    /// Binds properties of a control that the report renders off screen to paths of its view model, so
    /// that the picture shows the view model's values.
    /// </summary>
    internal class Binder
    {
        private readonly DependencyObject _target;
        private readonly object _source;

        public Binder(DependencyObject target, object source)
        {
            _target = target;
            _source = source;
        }

        public void Bind(DependencyProperty property, string path)
        {
            BindingOperations.SetBinding(_target, property, new Binding(path) { Source = _source, Mode = BindingMode.OneWay });
        }
    }
}
