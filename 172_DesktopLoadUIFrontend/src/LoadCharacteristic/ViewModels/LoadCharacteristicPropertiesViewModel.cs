using System.Windows;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.UI.Mvvm;
using Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.DomainServices;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.Frontend.LoadCharacteristic.ViewModels
{
    /// <summary>
    /// Screen view model for the load properties page; it adds no state or behaviour of its own
    /// beyond what the base class gives it.
    /// </summary>
    public class LoadCharacteristicPropertiesViewModel : NavigatableViewModelBase
    {
        /// <summary>
        /// The axis is cast to IReadOnlyIdentifiable for the base call; the module tag passed is
        /// SizerModule.LoadCharacteristicProperties, not LoadCharacteristicConfigure as on the sibling screen.
        /// </summary>
        public LoadCharacteristicPropertiesViewModel(IAxis axis, ISizerNavigator sizerNavigator) : base((IReadOnlyIdentifiable)axis, sizerNavigator, SizerModule.LoadCharacteristicProperties)
        {
        }
    }
}
