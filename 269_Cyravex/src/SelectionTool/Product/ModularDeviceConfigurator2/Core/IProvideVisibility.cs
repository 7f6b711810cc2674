/*
 * Exposes an IsVisible flag together with INotifyPropertyChanged change notification.
 */
using System.ComponentModel;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core
{
    internal interface IProvideVisibility : INotifyPropertyChanged
    {
        bool IsVisible { get; }
    }
}
