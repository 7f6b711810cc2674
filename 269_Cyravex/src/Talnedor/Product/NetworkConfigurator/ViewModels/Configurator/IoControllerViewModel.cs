/*
 * Holds one entry of the IO-controller list: a controller device and its name, or, when the device
 * is null, a null Device labelled with the localized "not assigned" text.
 */
using System;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Configurator
{
    #region Using directives

    using Cyravex.Base.Text;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Windows.Controls.PropertyGrid;

    #endregion

    public class IoControllerViewModel : NotificationObject
    {
        private const string NotAssignetTextId = @"NetworkViewer.IoController.NotAssignet";

        public IoControllerViewModel(ITextAppComponent textProvider, Device device)
        {
            Device = device;
            Name = device != null ? device.Name : textProvider.GetText(NotAssignetTextId);
        }

        public Device Device { get; private set; }

        public String Name { get; private set; }
    }
}
