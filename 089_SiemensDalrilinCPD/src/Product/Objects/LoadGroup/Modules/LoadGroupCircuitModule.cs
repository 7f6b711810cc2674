/*
 * Supplies the circuit page for a load group. The title comes from the text key
 * "CircuitModuleTitle" and IsVisible returns true for every group. OnShow looks up the load group
 * model through the IEC infeed helper and builds a LoadGroupCircuitViewModel from the injected
 * services.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.MainCircuit.ViewModels;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.Modules
{
    public class LoadGroupCircuitModule : LoadGroupCircuitModuleBase
    {
        private readonly ICpdService m_CpdService;
        private readonly IInfeedIecHelper m_InfeedIecHelper;
        private readonly ICpdAssistant m_CpdAssistant;
        private readonly IPluginCommandFactory m_PlugginCommandFactory;

        private LoadGroupCircuitModule()
        {
        }

        public LoadGroupCircuitModule(ICpdService cpdService, IInfeedIecHelper infeedIecHelper, ICpdAssistant cpdAssistant, IPluginCommandFactory plugginCommandFactory)
        {
            m_CpdService = cpdService;
            m_InfeedIecHelper = infeedIecHelper;
            m_CpdAssistant = cpdAssistant;
            m_PlugginCommandFactory = plugginCommandFactory;
        }

        /// <summary>
        /// ReferenceInstance is built with the private parameterless constructor, so all four
        /// service fields stay null. Its OnShow therefore always returns null.
        /// </summary>
        public static LoadGroupCircuitModule ReferenceInstance { get; } = new();

        /// <inheritdoc />
        public override string GetTitle(CultureInfo culture)
        {
            return TextProvider.GetText("CircuitModuleTitle", culture);
        }

        /// <inheritdoc />
        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return true;
        }

        /// <inheritdoc />
        public override System.ComponentModel.INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
        {
            var loadgroup = m_InfeedIecHelper?.GetLoadGroupModel(group);
            // The result is null when the helper is absent or the group has no load group model;
            // in that case no view model is produced.
            if (loadgroup == null)
            {
                return null;
            }

            LoadGroupCircuitViewModel loadGroupCircuitViewModel = new LoadGroupCircuitViewModel(m_CpdService, m_CpdAssistant, m_PlugginCommandFactory, loadgroup, m_InfeedIecHelper);
            // The circuit view is created here, before the model is returned, so callers receive
            // it already set up.
            loadGroupCircuitViewModel.CreateCircuitView();

            return loadGroupCircuitViewModel;
        }
    }
}
