/*
 * Base view model for evaluation dialogs in which the user picks a frequency and a severity and
 * the model derives a required level from them. The frequency and severity option lists are built
 * on first access. Their setters write into `Model` and then call the subclass's `UpdateResult`,
 * which can pass its text ids to the protected overload to refresh `RequiredLevelText` and the Ok
 * command. Pressing Ok copies `Model.RequiredLevel` into `RequiredLevel`, but only if the model is
 * valid. The caller reads `RequiredLevel` after the dialog closes. The illustration image is
 * chosen from the current UI language.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;


namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    internal abstract class EvaluationDialogViewModelBase<TModel, TFrequency, TSeverity, TRequiredLevel> : DialogViewModelBase
        where TModel : EvaluationModel<TFrequency, TSeverity, TRequiredLevel> where TFrequency : struct where TSeverity : struct where TRequiredLevel : struct
    {
        /// <summary>
        /// Only read when `DisplayedImage` is evaluated, to pick the image's language suffix.
        /// </summary>
        private readonly ICultureProvider _cultureProvider;
        private EnumOptionViewModel<TFrequency> _frequencies;
        private EnumOptionViewModel<TSeverity> _severities;


        public abstract TModel Model { get; }

        /// <summary>
        /// Does nothing, so a cancelled dialog leaves `RequiredLevel` at its default of null;
        /// callers treat null as "no result".
        /// </summary>
        public ICommand CancelCommand { get; } = new DelegateCommand(() => { });


        protected EvaluationDialogViewModelBase (IPluginPopupService popupService, ITranslatorFactory translator, ICultureProvider cultureProvider) : base(popupService)
        {
            Translator = translator;
            // The Ok command's availability is `Model.IsValid()`. `UpdateResult(string, string)`
            // re-queries it after every frequency or severity change.
            OkCommand = new DelegateCommand(OnOk, CanOk);

            _cultureProvider = cultureProvider;
        }


        /// <summary>
        /// A new `BitmapImage` is built on every read of this property, from a URI relative to the
        /// application.
        /// </summary>
        public ImageSource DisplayedImage
            => new BitmapImage(new Uri(GetDisplayedImageUriString(_cultureProvider.GetCurrentCulture()), UriKind.Relative));


        protected bool CanOk () => Model.IsValid();

        /// <summary>
        /// Example: for a type named `EvaluatePerformanceLevelDialogViewModel` under German culture
        /// the result is `../../../Data/Images/EvaluatePerformanceLevel_de.png`. Every other
        /// language falls back to `_en`. `Replace` removes every occurrence of `DialogViewModel` in
        /// the type name.
        /// </summary>
        private string GetDisplayedImageUriString (System.Globalization.CultureInfo currentCulture)
        {
            var cultureName = currentCulture.TwoLetterISOLanguageName;
            if (currentCulture.TwoLetterISOLanguageName != "de")
            {
                cultureName = "en";
            }

            return $"../../../Data/Images/{GetType().Name.Replace("DialogViewModel", string.Empty)}_{cultureName}.png";
        }

        /// <summary>
        /// Created once and cached. The getter lambda reads `Model.Frequency` each time, so the
        /// list always reflects the model. Selections go through `SetFrequency`, which also
        /// recomputes the result.
        /// </summary>
        public EnumOptionViewModel<TFrequency> Frequencies => _frequencies ?? (_frequencies = new EnumOptionViewModel<TFrequency>(TextIdFrequencies, () => Model.Frequency, SetFrequency, Translator, true));

        public DelegateCommand OkCommand { get; }

        protected abstract string TextIdFrequencies { get; }

        protected abstract string TextIdSeverities { get; }

        /// <summary>
        /// Only records the outcome and does not close anything. An invalid model yields null,
        /// which callers treat the same as Cancel.
        /// </summary>
        protected void OnOk () => RequiredLevel = Model.IsValid() ? Model.RequiredLevel : null;

        public TRequiredLevel? RequiredLevel { get; private set; }

        public string RequiredLevelText { get; protected set; }

        public EnumOptionViewModel<TSeverity> Severities => _severities ?? (_severities = new EnumOptionViewModel<TSeverity>(TextIdSeverities, () => Model.Severity, SetSeverity, Translator, true));

        protected ITranslatorFactory Translator { get; }

        /// <summary>
        /// A null value clears the frequency in the model. `UpdateResult` then runs so that the
        /// level text and Ok state follow the change.
        /// </summary>
        private void SetFrequency (TFrequency? value)
        {
            Model.Frequency = value;
            UpdateResult();
        }

        private void SetSeverity (TSeverity? value)
        {
            Model.Severity = value;
            UpdateResult();
        }

        protected abstract void UpdateResult();

        /// <summary>
        /// When the model is invalid the level part is empty but the format text is still applied.
        /// For example, a format of "Level: {0}" then gives "Level: ". The property change is
        /// raised by hand because the setter does not notify.
        /// </summary>
        protected void UpdateResult(string textIdLevel, string textIdLevelFormat)
        {
            var level = Model.IsValid() ? Translator.ForText(textIdLevel).Text : string.Empty;
            var levelFormat = Translator.ForText(textIdLevelFormat).Text;
            RequiredLevelText = string.Format(levelFormat, level);
            OnPropertyChanged(nameof(RequiredLevelText));

            OkCommand.RaiseCanExecuteChanged();
        }
    }
}
