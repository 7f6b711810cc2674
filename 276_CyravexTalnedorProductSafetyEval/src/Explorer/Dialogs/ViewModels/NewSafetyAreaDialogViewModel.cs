/*
 * Dialog view model for naming and describing a new safety area and choosing its safety standard.
 * The name, description and standard are forwarded to a `NewSafetyAreaModel` and raise change
 * notifications. The Create command sets `ShouldCreateSafetyArea` and closes the dialog. The
 * caller inspects that flag after the dialog closes to decide whether to create the area. The
 * constructor argument can preset the flag to true, in which case closing without Create still
 * reports true.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;


namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    internal class NewSafetyAreaDialogViewModel : DialogViewModelBase
    {
        private readonly NewSafetyAreaModel _model;


        public NewSafetyAreaDialogViewModel (IPluginPopupService popupService, bool shouldCreateSafetyArea = false) : base(popupService)
        {
            _model = new NewSafetyAreaModel();
            // Routes the model's defaults through the setters, which raises change notifications
            // without changing the values.
            SafetyAreaName = _model.SafetyAreaName;
            Description = _model.Description;
            Standard = _model.Standard;
            ShouldCreateSafetyArea = shouldCreateSafetyArea;

            // Create has no validation of its own. `OnCreate` only sets the flag and closes.
            CreateCommand = new CustomCommandDefinition(new DelegateCommand(OnCreate), "SafetyEvaluation.NewProject.Create");
        }


        private void OnCreate ()
        {
            // Set before `Close` so the flag is already true by the time the dialog has closed.
            ShouldCreateSafetyArea = true;
            Close();
        }


        public CustomCommandDefinition CreateCommand { get; }

        public string Description
        {
            get => _model.Description;
            set
            {
                _model.Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public ProgramText DescriptionText { get; } = new ProgramText("SafetyEvaluation.NewSafetyArea.Description");

        public ProgramText Iec62061DescriptionText { get; } = new ProgramText("SafetyEvaluation.NewProject.Iec62061.Description");

        public ProgramText Iec62061Text { get; } = new ProgramText("SafetyEvaluation.NewProject.Iec62061");

        public ProgramText Iso138491DescriptionText { get; } = new ProgramText("SafetyEvaluation.NewProject.Iso138491.Description");

        public ProgramText Iso138491Text { get; } = new ProgramText("SafetyEvaluation.NewProject.Iso138491");

        public string SafetyAreaName
        {
            get => _model.SafetyAreaName;
            set
            {
                _model.SafetyAreaName = value;
                OnPropertyChanged(nameof(SafetyAreaName));
            }
        }

        public ProgramText SafetyAreaNameText { get; } = new ProgramText("SafetyEvaluation.NewSafetyArea.Name");
        /// <summary>
        /// Can only be set by the constructor or by `OnCreate`; nothing here resets it to false.
        /// </summary>
        public bool ShouldCreateSafetyArea { get; private set; }

        public SafetyStandard Standard
        {
            get => _model.Standard;
            set
            {
                _model.Standard = value;
                OnPropertyChanged(nameof(Standard));
            }
        }

        public ProgramText StandardText { get; } = new ProgramText("SafetyEvaluation.NewProject.Standard");
    }
}
