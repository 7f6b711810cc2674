/*
 * Builds a bindable view model for one combi slot's suitability details. The constructor copies
 * the detail entries into a BindingList and builds a header from the slot type's translated text
 * and the axis name looked up in the project. It also restores an earlier show/hide state. The
 * show/hide command toggles one flag, swaps the button text ID and pushes the flag into each
 * entry's ShowDetails, while entries that cannot be hidden stay visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.UI.Frontend.LineModule.Models
{
    public class AxisValidationSuitabilityModel : BindableBase
    {
        private readonly ISizerGlobalization _globalization;


        private BindingList<SuitabilityDetailModel> _axisValidation;

        public BindingList<SuitabilityDetailModel> AxisValidation
        {
            get { return _axisValidation; }
            private set {
                SetProperty(ref _axisValidation, value);
            }
        }
                

        private string _headerText;
        public string HeaderText
        {
            get { return _headerText; }
            set { SetProperty(ref _headerText, value); }
        }

        public DelegateCommand<object> ShowHideDetailsCommand { get; private set; }

        private bool _showConverterDetails;
        public bool ShowConverterDetails
        {
            get { return _showConverterDetails; }
            private set { _showConverterDetails = value; }
        }

        private string _converterShowDetailsButtonText;
        public string ConverterShowDetailsButtonText
        {
            get { return _converterShowDetailsButtonText; }
            set { SetProperty(ref _converterShowDetailsButtonText, value); }
        }

        public AxisValidationSuitabilityModel(ISizerGlobalization globalization, Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject project, (Shared.Converter.DomainModel.LineModule.Combi.CombiSlotId, IEnumerable<SuitabilityDetailModel>) suitability, bool? previousShowDetail)
        {
            _globalization = globalization;
            // The list is a copy of the sequence, but it holds the same entry objects, so the
            // ShowDetails changes made below reach the caller's entries.
            _axisValidation = new BindingList<SuitabilityDetailModel>(suitability.Item2.ToList());
            HeaderText = $"{GetCombiSlotTypeText(suitability.Item1.Type)} - {project.GetAxis(suitability.Item1.AxisId).Name}";

            ShowHideDetailsCommand = new DelegateCommand<object>(OnShowHideDetailCommandExecute, (x) => { return true; });
            // Only an explicit true restores the expanded state. Running the command flips the
            // flag from its default false to true and sets every entry's ShowDetails to true. Null
            // or false leaves each entry's ShowDetails as it was given.
            if (previousShowDetail != null && previousShowDetail == true)
            {
                // The handler ignores this bool; the result comes only from the toggle.
                ShowHideDetailsCommand.Execute((bool)previousShowDetail);
            }
            else
            {
                ShowConverterDetails = false;
            }
            
            ConverterShowDetailsButtonText = ShowConverterDetails ? "ID_Hide_Details" : "ID_Show_Details";
            // The list was assigned to the field, bypassing SetProperty, so the change is
            // announced here.
            OnPropertyChanged("AxisValidation");
        }

        private void OnShowHideDetailCommandExecute(object parameter)
        {
            ShowConverterDetails = !ShowConverterDetails;
            ConverterShowDetailsButtonText = ShowConverterDetails ? "ID_Hide_Details" : "ID_Show_Details";
            foreach (var item in AxisValidation)
            {
                if (ShowConverterDetails)
                {
                    item.ShowDetails = true;
                }
                else 
                {
                    // Collapsing keeps entries whose CanHide is false visible, so only hideable
                    // details disappear.
                    item.ShowDetails = !item.CanHide;
                }
            }
        }

        private string GetCombiSlotTypeText(Shared.Common.DomainModel.Commons.Enums.CombiSlotType combiSlotType)
        {
            // A slot type without a text ID yields an empty string, and the header then starts
            // with " - " followed by the axis name.
            var spindleText = combiSlotType.GetTextId();
            if (string.IsNullOrWhiteSpace(spindleText))
            {
                return string.Empty;
            }

            return _globalization.GetTranslatedText(spindleText, _globalization.GetCurrentCulture());
        }
    }
}
