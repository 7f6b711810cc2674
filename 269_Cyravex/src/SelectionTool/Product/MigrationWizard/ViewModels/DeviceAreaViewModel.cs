/*
 * Holds a Device for a migration area and marks the area enabled on construction; Dispose runs the
 * base cleanup first, then drops the device reference.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels
{
    public class DeviceAreaViewModel : MigrationAreaViewModelBase
    {
        private Device _device;

        public DeviceAreaViewModel(Device device) : base()
        {
            this._device = device;
            IsEnabled = true;
        }

        public override void Dispose()
        {
            base.Dispose();
            _device = null;
        }
    }
}
