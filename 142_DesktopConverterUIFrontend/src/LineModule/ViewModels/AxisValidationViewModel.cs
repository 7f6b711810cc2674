/*
 * Keeps a bindable list of axis validation suitability rows for the view. Each UpdateContent call
 * rebuilds the whole list from an AxisValidationDetailFactory built from the current result and
 * flags. Each row keeps the expanded state of the row that was at the same index before the
 * update.
 */
using Desktop.Converter.UI.Frontend.LineModule.Models;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System.ComponentModel;


namespace Desktop.Converter.UI.Frontend.LineModule.ViewModels
{
    public class AxisValidationViewModel : BindableBase
    {
        #region Attributes

        private readonly IReadOnlyProject? _project;
        private readonly ISizerGlobalization _globalization;

        private BindingList<AxisValidationSuitabilityModel> _axisValidationList;

        private string _headerText;

        #endregion

        #region Properties

        public BindingList<AxisValidationSuitabilityModel> AxisValidationList
        {
            get => _axisValidationList;
            private set => SetProperty(ref _axisValidationList, value);
        }

        public string HeaderText
        {
            get => _headerText;
            set => SetProperty(ref _headerText, value);
        }

        #endregion

        #region Constructors

        public AxisValidationViewModel(IReadOnlyProject? project, ISizerGlobalization globalization)
        {
            _project = project;
            _globalization = globalization;
            _axisValidationList = new BindingList<AxisValidationSuitabilityModel>();

            // The header is set to a resource key, not to display text; any translation of it is
            // left to the binding side.
            HeaderText = "Sizer_ID_LineModule_Combi_AxisValidation_Header";
        }

        #endregion

        #region Methods

        internal void UpdateContent(bool isPending, bool isErrorOccurred, AxisValidationResult axisValidationResult)
        {
            var model = new AxisValidationDetailFactory(isPending, isErrorOccurred, axisValidationResult, _project, _globalization);
            var suitabilityModels = model.GetSuitabilityData(showDetails: true).ToList();
            // Expanded states are read before Clear, because Clear would lose them. Matching is by
            // position only. If the new list is longer, ElementAtOrDefault gives false for the
            // extra rows, so three old rows and five new ones leave rows 3 and 4 collapsed.
            var suitabilityModelExpanded = _axisValidationList.Select(x => x.ShowConverterDetails).ToList();

            // The same BindingList instance is reused, so Clear and each Add raise ListChanged on
            // it.
            _axisValidationList.Clear();
            for (var i = 0; i < suitabilityModels.Count; i++)
            {
                var expanded = suitabilityModelExpanded.ElementAtOrDefault(i);
                var element = new AxisValidationSuitabilityModel(_globalization, _project, suitabilityModels.ElementAtOrDefault(i), expanded);
                _axisValidationList.Add(element);
            }
            // The property keeps the same reference here, so this explicit notification is what
            // tells bindings to re-read AxisValidationList.
            OnPropertyChanged("AxisValidationList");
        }

        #endregion
    }
}
