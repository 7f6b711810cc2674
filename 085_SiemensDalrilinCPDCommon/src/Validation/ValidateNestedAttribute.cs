using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Windows;
using Siemens.Dalrilin.CPD.Common.Ui.Helpers;

namespace Siemens.Dalrilin.CPD.Common.Validation
{
    /// <summary>
    /// Validates the complex, child object that is set on a parentobject (ViewModel).
    /// On error it copies the error messages of the child object into the parent object and the errorMessage into the parent viewModel
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValidateNestedAttribute : ValidationAttribute
    {
        /// <summary>
        /// Keyed weakly by the parent view model, so a parent gets at most one HasErrors
        /// subscription and the entry disappears when the parent is collected.
        /// </summary>
        private readonly ConditionalWeakTable<object, EventHandler<PropertyChangedEventArgs>> m_PropertyChangedEventHanlders = new ConditionalWeakTable<object, EventHandler<PropertyChangedEventArgs>>();

        /// <summary>
        /// Null when no WPF Application exists, as in tests; the setter is internal so a
        /// DummyDispatcher can be injected there.
        /// </summary>
        public ApplicationDispatcher Dispatcher { get; internal set; } = Application.Current?.Dispatcher;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateNestedAttribute"/> class.
        /// </summary>
        /// <param name="errorMessageTextId">The error message which is shown instead of the child error messages. Default is InvalidConfigurationWarningTitle.</param>
        public ValidateNestedAttribute(string errorMessageTextId = null) : base(errorMessageTextId ?? nameof(Properties.Resources.InvalidConfigurationWarningTitle))
        {
        }

        /// <summary>
        /// Validates the complex, child object that is set on the parentobject (ViewModel).
        /// On error it copies the error messages of the child object into the parent object and the errorMessage into the parent viewModel
        /// </summary>
        /// <param name="value">The property value that should be validated.</param>
        /// <param name="validationContext">The context information about the validation operation.</param>
        /// <returns>
        /// An instance of the ValidationResult class.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">validationContext</exception>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (validationContext == null)
            {
                throw new ArgumentNullException(nameof(validationContext));
            }

            if (value is INotifyPropertyChanged observableValue &&
                validationContext.ObjectInstance is ValidatableViewModelBase viewModel)
            {
                // One handler is created per parent and subscribed to every child instance that is
                // validated; it revalidates with the property's current value.
                if (!m_PropertyChangedEventHanlders.TryGetValue(validationContext.ObjectInstance, out EventHandler<PropertyChangedEventArgs> hasErrorsChangedDelegate))
                {
                    // The handler holds the parent only weakly, so the subscription does not keep
                    // the view model alive.
                    WeakReference<object> objectInstanceReference = new WeakReference<object>(validationContext.ObjectInstance);
                    string memberName = validationContext.MemberName;

                    hasErrorsChangedDelegate = (sender, args) =>
                    {
                        if (objectInstanceReference.TryGetTarget(out object objectInstance))
                        {
                            // Revalidation is marshalled to the dispatcher thread, because
                            // HasErrors can change on another thread. If Dispatcher is null this
                            // throws.
                            Dispatcher.Invoke(() =>
                            {
                                object currentValue = objectInstance.GetType().GetProperty(memberName)?.GetValue(objectInstance);
                                (objectInstance as ValidatableViewModelBase).ValidateProperty(memberName, currentValue);
                            });
                        }
                    };

                    // Storing the delegate in the table keeps it reachable for as long as the
                    // parent lives. The weak event manager alone would not hold it.
                    m_PropertyChangedEventHanlders.Add(validationContext.ObjectInstance, hasErrorsChangedDelegate);
                }

                // The weak event manager listens only for HasErrors changes and does not root
                // the parent through the child.
                PropertyChangedEventManager.RemoveHandler(observableValue, hasErrorsChangedDelegate, nameof(INotifyDataErrorInfo.HasErrors));
                PropertyChangedEventManager.AddHandler(observableValue, hasErrorsChangedDelegate, nameof(INotifyDataErrorInfo.HasErrors));
            }

            // A child that is not INotifyDataErrorInfo always passes; only its HasErrors flag is
            // checked, not its individual errors.
            if (value is INotifyDataErrorInfo notifyDataErrorInfo &&
                notifyDataErrorInfo.HasErrors)
            {
                return new ValidationResult(ErrorMessage, new[] { validationContext?.MemberName });
            }

            return ValidationResult.Success;
        }
    }
}
