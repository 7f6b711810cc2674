// The external (mall) product configurator's view model (missing from the tree; written from its module, the
// configurators and their result processors): the configurator for the selected device, its page and texts, and the
// configurator page's answer handed to the configurator, whose result processor applies it to the device.
using System;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.ViewModels
{
    public class MasterViewModel : ViewModelBase
    {
        public const string ApplicationModuleName = "MallProductsConfigurator";

        private readonly IExternalConfiguratorService _configuratorService;
        private readonly Func<Device> _selectedDevice;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextAppComponent _textAppComponent;

        public MasterViewModel(IExternalConfiguratorService configuratorService, Func<Device> selectedDevice, ISolutionGraph solutionGraph,
                               ITextAppComponent textAppComponent)
        {
            _configuratorService = configuratorService;
            _selectedDevice = selectedDevice;
            _solutionGraph = solutionGraph;
            _textAppComponent = textAppComponent;
        }

        public IExternalConfigurator Configurator { get; private set; }

        public InitialData InitialData { get; private set; }

        public string Header => Configurator == null ? null : _textAppComponent.GetText(Configurator.TextIds.HeaderTextId);

        public string Description => Configurator == null ? null : _textAppComponent.GetText(Configurator.TextIds.DescriptionTextId);

        public string HtmlContent { get; private set; }

        /// <summary>The last answer of the configurator page, as its result processor read it.</summary>
        public DtConfigurationResultArgument LastResult { get; private set; }

        /// <summary>Takes the configurator of the selected device and builds its page for the suggested product key.</summary>
        public override void Refresh()
        {
            base.Refresh();
            var device = _selectedDevice();
            Configurator = device == null ? null : _configuratorService.Configurator(device, _solutionGraph);
            InitialData = Configurator?.InitialData();
            HtmlContent = Configurator?.HtmlContent(null);
            LastResult = null;
            RaisePropertyChanged(nameof(Configurator));
            RaisePropertyChanged(nameof(InitialData));
            RaisePropertyChanged(nameof(Header));
            RaisePropertyChanged(nameof(Description));
            RaisePropertyChanged(nameof(HtmlContent));
        }

        /// <summary>The configurator page answered (through its hook URL): the configurator applies the result to the device.</summary>
        public DtConfigurationResultArgument ProcessResult(string result)
        {
            LastResult = Configurator?.ProcessResult(result);
            RaisePropertyChanged(nameof(LastResult));
            return LastResult;
        }

        public override void Reset()
        {
            base.Reset();
            Configurator = null;
            InitialData = null;
            HtmlContent = null;
            LastResult = null;
        }
    }
}
