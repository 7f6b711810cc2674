// Written for this build (no file held it): the 24 V consumers of a line module (and of its AIM), which 190's LineModuleConsumptionPropertiesModule creates.
using System.Collections.ObjectModel;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.LineModule.Controllers;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    /// <summary>
    /// Shows the line module's power consumers as one group node, and those of its active interface
    /// module as a second one when it has any; rebuilt whenever the controller reports a change.
    /// </summary>
    public sealed class LineModuleConsumptionPropertiesViewModel : BindableBase, IViewModel
    {
        private const string AimName = "AIM";

        private readonly LineModuleConsumptionPropertiesController _controller;
        private readonly ISizerGlobalization _globalization;

        public LineModuleConsumptionPropertiesViewModel(LineModuleConsumptionPropertiesController controller, ISizerGlobalization globalization)
        {
            _controller = controller;
            _globalization = globalization;
        }

        public ObservableCollection<ConverterConsumptionGroupNodeViewModel> Consumers { get; } = new ObservableCollection<ConverterConsumptionGroupNodeViewModel>();

        public void Initialize()
        {
            // The handler is attached before the controller initializes, so its first change fills the list.
            _controller.OnChanged += OnConsumersChanged;
            _controller.Initialize();
        }

        public void Deinitialize()
        {
            _controller.Deinitialize();
            _controller.OnChanged -= OnConsumersChanged;
        }

        private void OnConsumersChanged(object sender, System.EventArgs e)
        {
            var header = _globalization.GetTranslatedText("Sizer_ID_SpecialLinemoduleProperties_Linemodule", true);
            Consumers.Clear();
            Consumers.Add(ConverterConsumptionGroupNodeViewModel.Create(_controller.LineModuleType.ToString(), _controller.LineModuleConsumers, header));
            if (_controller.AimConsumers != null && _controller.AimConsumers.Count > 0)
            {
                Consumers.Add(ConverterConsumptionGroupNodeViewModel.Create(AimName, _controller.AimConsumers, header));
            }
        }
    }
}
