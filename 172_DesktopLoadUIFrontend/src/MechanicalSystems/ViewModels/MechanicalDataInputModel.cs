/*
 * Wraps one mechanical parameter for binding: its definition, its value in a
 * NullablePinableDoubleViewModel, the unit the user chose, its selector options and a range
 * tooltip. Each edit is written straight back through ConfigurationController. Value changes go
 * through the parameter's PropertyChanged to SaveMechanicalDataInput, unit changes go to
 * SaveUnitDataInput, and selector picks go to SaveSelectorData. When the definition allows general
 * inertia calculation, OpenEditorCommand shows a popup editor, and a flag keeps the command from
 * executing again until that popup is closed. The constructor's order matters, because later steps
 * read Definition and Parameter.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    public class MechanicalDataInputModel : BindableBase
    {
        private readonly ConfigurationController _controller = null;
        private readonly ISizerPluginPopUpService _popupService = null;
        /// <summary>
        /// These unit helpers are created per instance by their factories; BuildToolTip uses them
        /// to convert the range limits and to name the unit.
        /// </summary>
        private readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();
        private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();
        private readonly ISizerGlobalization _sizerGlobalization = null;
        private readonly IUnitGlobalization _unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
        private readonly ISS_CalculateGeneralInertia _calculateGeneralInertiaService;
        private ParameterDefinition _definition;
        private Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel _parameter;
        private string _toolTipDescription;
        private UnitId _userUnitId;
        /// <summary>
        /// Set when the inertia editor opens and cleared when it closes; OpenEditorCommand's
        /// can-execute predicate reads it.
        /// </summary>
        private bool _isCalculatorActive = false;
        private bool _isEnabled;

        /// <summary>
        /// Expects a selector id string; any other parameter type is ignored.
        /// </summary>
        public ICommand SelectInputMethod { get; }

        public string ToolTipDescription
        {
            get { return _toolTipDescription; }
            set { SetProperty(ref _toolTipDescription, value); }
        }

        /// <summary>
        /// Filled once in the constructor from the definition's selector values.
        /// </summary>
        public ObservableCollection<UiSelectorValue> SelectorValues { get; set; }

        public ParameterDefinition Definition
        {
            get
            {
                return _definition;
            }
            set
            {
                SetProperty(ref _definition, value);
            }
        }

        public UnitId UserUnitId
        {
            get
            {
                return _userUnitId;
            }

            // The save runs on every set, including the first one in InitModel, so constructing
            // the model writes its initial unit back through the controller. Definition must
            // already be set, because its Name is read here.
            set
            {
                SetProperty(ref _userUnitId, value);
                _controller?.SaveUnitDataInput(Definition.Name, _userUnitId);
            }
        }

        public Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                SetProperty(ref _parameter, value);
            }
        }

        public ICommand OpenEditorCommand { get; }

        /// <summary>
        /// Fixed at construction from the definition; when it is false, OpenEditorCommand stays
        /// null.
        /// </summary>
        public bool IsGeneralInertiaCalculationEnabled { get; }

        /// <summary>
        /// Starts true; MechanicalDataUIModel sets it to false when object editor data drives the
        /// values.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                SetProperty(ref _isEnabled, value);
            }
        }

        /// <summary>
        /// A non-editable parameter gets no tooltip. Otherwise Definition.MinValue and MaxValue,
        /// with null taken as 0, are converted from the default UI unit of the definition's unit
        /// group into the user unit. If the user unit is Undefined they are converted into that
        /// default unit, which leaves them unchanged. The results fill the translated range
        /// template together with the display name and the unit text.
        /// </summary>
        private void BuildToolTip()
        {
            if (!_parameter.IsEditable)
            {
                ToolTipDescription = null;
                return;
            }
            // Definition.UnitGroupId is turned into the UnitGroupId enum by its underlying value
            // before the default UI unit is looked up.
            var definitionUnitId = _unitGroupInfo.GetDefaultUnit4Ui((Siemens.Sizer.UnitHandling.Ids.UnitGroupId)Enum.ToObject(typeof(Siemens.Sizer.UnitHandling.Ids.UnitGroupId), Definition.UnitGroupId));
            var unitName = _sizerGlobalization.GetTranslatedText(_unitGlobalization.GetUnitText(_userUnitId), Thread.CurrentThread.CurrentCulture);

            // Integer definitions use a separate template text id.
            var tooltipFormat = _sizerGlobalization.GetTranslatedText(Definition.IsInteger ? "ID_Tooltip_Range_Template_Integer" : "ID_Tooltip_Range_Template", _sizerGlobalization.GetCurrentCulture());
            // Because of the invariant culture, the numbers are formatted with '.' as the decimal
            // separator whatever the UI culture is.
            ToolTipDescription = string.Format(
                CultureInfo.InvariantCulture,
                tooltipFormat,
                _sizerGlobalization.GetTranslatedText(Definition.DisplayName, _sizerGlobalization.GetCurrentCulture()),
                _unitConverter.Convert(Definition.MinValue ?? 0, definitionUnitId, _userUnitId == UnitId.Undefined ? definitionUnitId : _userUnitId),
                _unitConverter.Convert(Definition.MaxValue ?? 0, definitionUnitId, _userUnitId == UnitId.Undefined ? definitionUnitId : _userUnitId),
                unitName);
        }

        public MechanicalDataInputModel(
            ConfigurationController controller,
            ParameterDefinition definition,
            ParameterValue value,
            UnitId unitId,
            ISizerGlobalization globalization,
            ISS_CalculateGeneralInertia calculateGeneralInertiaService,
            ISizerPluginPopUpService popupService)
        {
            SelectInputMethod = new DelegateCommand<object>(OnSelectInputMethod);
            // Uses the controller argument directly, because _controller has not been assigned yet
            // at this point.
            SetSelectorValuesCollection(definition, controller.SelectorData);
            _controller = controller;
            _sizerGlobalization = globalization;
            _calculateGeneralInertiaService = calculateGeneralInertiaService;
            _popupService = popupService;
            // Must come before InitModel, because the UserUnitId setter reads Definition.Name.
            Definition = definition;
            InitModel(value, unitId);
            // Runs after InitModel, because it reads _parameter.IsEditable and _userUnitId.
            BuildToolTip();
            IsEnabled = true;
            IsGeneralInertiaCalculationEnabled = definition.IsGeneralInertiaCalculationEnabled;

            if (IsGeneralInertiaCalculationEnabled)
            {
                // The command can execute only while no editor popup from this input is open.
                OpenEditorCommand = new DelegateCommand<string>(OnOpenEditorExecute, o => !_isCalculatorActive);
            }
        }

        private void InitModel(ParameterValue initValue, UnitId unitId)
        {
            UserUnitId = unitId;
            // The value is editable unless it is read-only, and it keeps the incoming validity and
            // significant digits.
            Parameter = new Desktop.Common.UI.Frontend.ViewModels.NullablePinableDoubleViewModel(
                initValue.Value,
                !initValue.IsReadOnly,
                false,
                initValue.IsValid,
                false,
                initValue.SigDigit,
                Shared.Common.DomainModel.Commons.CalculationValidationProperty.Empty);
            // The handler is attached only after the view model is built, so setting the initial
            // value does not save it back.
            Parameter.PropertyChanged += Parameter_PropertyChanged;
        }

        private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Value are saved; notifications for other properties are ignored.
            if (!e.PropertyName.Equals("Value"))
            {
                return;
            }

            // The saved ParameterValue carries the current value, its read-only state taken from
            // IsEditable, the definition name and the significance.
            _controller?.SaveMechanicalDataInput(
                new ParameterValue()
                {
                    Value = Parameter.Value,
                    IsReadOnly = !Parameter.IsEditable,
                    Name = Definition.Name,
                    SigDigit = Parameter.Significance
                });
        }

        /// <summary>
        /// An option is marked selected when the controller's selector entry for definition.Name
        /// equals its Id. The dictionary indexer throws KeyNotFoundException if that name is
        /// missing, so the entry must exist whenever the definition has selector values.
        /// </summary>
        private void SetSelectorValuesCollection(ParameterDefinition definition, Dictionary<string, string> selectorValues)
        {
            SelectorValues = new ObservableCollection<UiSelectorValue>();
            // With no selector values defined, the collection stays empty and the dictionary is
            // never read.
            if (definition.SelectorValues == null)
            {
                return;
            }

            foreach (var selectorValue in definition.SelectorValues)
            {
                var isSelected = selectorValues[definition.Name].Equals(selectorValue.Id);
                SelectorValues.Add(new UiSelectorValue()
                {
                    Id = selectorValue.Id,
                    TextId = selectorValue.TextId,
                    IsSelected = isSelected
                });
            }
        }

        private void OnSelectInputMethod(object parameter)
        {
            if (parameter is not string paramString)
            {
                return;
            }
            // Every option is cleared first. If no option matches the id, all of them stay
            // unselected and nothing is saved.
            foreach (var selectorValue in SelectorValues)
            {
                selectorValue.IsSelected = false;
            }

            var selectedItem = SelectorValues.FirstOrDefault(x => x.Id == paramString);
            if (selectedItem == null)
            {
                return;
            }

            selectedItem.IsSelected = true;
            _controller?.SaveSelectorData(Definition.Name, selectedItem.Id);
        }

        /// <summary>
        /// Sets the active flag, then builds and initializes an editor view model over the
        /// controller's inertia editor controller for this parameter before showing it in a small
        /// popup.
        /// </summary>
        private void OnOpenEditorExecute(string parameterName)
        {
            _isCalculatorActive = true;
            var editorController = _controller.GetInertiaEditorController(parameterName);
            var editorViewModel = new GeneralInertiaEditorViewModel(editorController, _calculateGeneralInertiaService, _sizerGlobalization);
            editorViewModel.Initialize();

            // Close and Cancel share one handler that discards the edit; only OK saves before
            // tearing the editor down.
            _popupService.Show(new SizerPopupDefinition()
            {
                Buttons = SizerPopupFooterButtons.Ok | SizerPopupFooterButtons.Cancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                Content = editorViewModel,
                Size = SizerPopUpSize.Small,
                TitleTextId = "ID_GeneralInertiaCalculator",
                CloseCommand = new DelegateCommand(() => OnEditorCloseCommand(editorViewModel)),
                CancelCommand = new DelegateCommand(() => OnEditorCloseCommand(editorViewModel)),
                OkCommand = new DelegateCommand(() => OnEditorOkCommand(editorViewModel, parameterName)),
            });
        }

        private void OnEditorCloseCommand(GeneralInertiaEditorViewModel editorViewModel)
        {
            editorViewModel.Deinitialize();
            _isCalculatorActive = false;
        }

        /// <summary>
        /// The editor saves to the parameter name first and is deinitialized after that; then the
        /// command can execute again.
        /// </summary>
        private void OnEditorOkCommand(GeneralInertiaEditorViewModel editorViewModel, string parameterName)
        {
            editorViewModel.Save(parameterName);
            editorViewModel.Deinitialize();
            _isCalculatorActive = false;
        }
    }
}
