using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using ViewModelBase = Cyravex.Windows.Prism.ViewModelBase;

namespace Cyravex.Base.Windows.Prism
{
    /// <summary>
    /// Base of the view models of the application's modules (configurators, portal and project modules): the
    /// navigation finds a module by its <see cref="ModuleNameId" />; texts come from the program's text provider,
    /// and a change of the program language reaches the module through <see cref="OnTextChanged" />.
    /// </summary>
    public abstract class ModuleViewModelBase : ViewModelBase
    {
        private ITextProvider<string> _textProvider;
        private readonly ILocaleAppComponent _localeAppComponent;

        /// <param name="moduleNameId">The module's id (application module name).</param>
        /// <param name="textProvider">The texts of the module; null takes the program's text provider.</param>
        /// <param name="stateMachineClient">The business state machine client the module follows, if any.</param>
        protected ModuleViewModelBase(string moduleNameId, ITextProvider<string> textProvider = null, IStateMachineClientBusiness stateMachineClient = null)
        {
            ModuleNameId = moduleNameId;
            _textProvider = textProvider;
            StateMachineClient = stateMachineClient;

            if (ServiceLocator.HasCurrent)
            {
                _localeAppComponent = ServiceLocator.Current.TryGetInstance<ILocaleAppComponent>();
                if (_localeAppComponent != null)
                {
                    _localeAppComponent.CultureChanged += OnCultureChanged;
                }
            }
        }

        /// <summary>
        /// The category the shell's navigation lists the module under; modules without one have null (plug-in modules
        /// override it with their module's category).
        /// </summary>
        public virtual string Category => null;

        public string ModuleNameId { get; }

        private string _moduleName;

        /// <summary>The module's name as shown (in the program language); the module sets it, e.g. on a language change.</summary>
        public string ModuleName
        {
            get => _moduleName;
            protected set
            {
                if (_moduleName == value) return;
                _moduleName = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>The module's texts, the program's text provider unless the module brought its own.</summary>
        protected ITextProvider<string> TextProvider => _textProvider ??= ServiceLocator.Current.GetInstance<ITextProvider<string>>();

        protected IStateMachineClientBusiness StateMachineClient { get; }

        /// <summary>Called after the program language changed; modules raise their text properties again.</summary>
        protected virtual void OnTextChanged(CultureInfo culture)
        {
        }

        public override void Dispose()
        {
            if (_localeAppComponent != null)
            {
                _localeAppComponent.CultureChanged -= OnCultureChanged;
            }

            base.Dispose();
        }

        private void OnCultureChanged(object sender, CultureEventArgs e)
        {
            OnTextChanged(e.Culture);
        }
    }
}
