/*
 * One-way WPF converter that turns a bound value into localized text through the ITextAppComponent
 * it gets from the service locator. The converter parameter selects how the text id is built:
 * "Enum" derives it from the enum type and value, "Prefix" puts a fixed prefix in front of the
 * value, and anything else uses the value itself. A null value or a missing text component gives
 * an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Base.Text;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.Text
{
    public class TextIdInTextCsvConverter : IValueConverter
    {
        private string GetApplicationEnumText(object value, ITextAppComponent textAppComponent)
        {
            ArgumentNullException.ThrowIfNull(value);
            ArgumentNullException.ThrowIfNull(textAppComponent);

            string textId;
            switch (value)
            {
                case Enum enumeration:
                    // For an enum value Color.Red, the text id is "Color_Red", with an underscore.
                    textId = $"{enumeration.GetType().Name}_{enumeration}";
                    break;

                case EnumerationMember enumerationMember:
                    // An EnumerationMember wrapping Color.Red gives "Color.Red", with a dot
                    // instead of an underscore.
                    textId = $"{enumerationMember.Value.GetType().Name}.{enumerationMember.Value}";
                    break;

                default:
                    textId = value.ToString();
                    break;
            }

            return textAppComponent.GetText(textId);
        }

        private static string GetConfiguratorPrefix()
        {
            return "ConfigurationWizard.Ipc.";
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            ITextAppComponent textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            if (textAppComponent == null)
            {
                return string.Empty;
            }

            // A null parameter becomes an empty string and so falls through to the default branch.
            var conversionType = (parameter?.ToString()) ?? string.Empty;

            switch (conversionType)
            {
                case "Enum":
                    return GetApplicationEnumText(value, textAppComponent);

                case "Prefix":
                    // A value "Foo" is looked up as "ConfigurationWizard.Ipc.Foo".
                    var prefix = GetConfiguratorPrefix() + value;
                    return textAppComponent.GetText(prefix);

                default:
                    // An empty string returns before any lookup is made.
                    if (value is string s && string.IsNullOrEmpty(s))
                    {
                        return string.Empty;
                    }
                    // A value that is not a string reaches GetText as null.
                    return textAppComponent.GetText(value as string);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
