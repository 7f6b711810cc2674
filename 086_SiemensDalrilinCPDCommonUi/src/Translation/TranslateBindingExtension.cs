/*
 * A one-way Binding whose bound value is treated as a text ID and translated by a
 * LocalizationConverter. A converter assigned through the Converter property is wrapped, so it
 * runs before the translation.
 */
using System.ComponentModel;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Common.Ui.Translation
{
    public class TranslateBindingExtension : Binding
    {
        private string m_TextIdBinding;
        private IValueConverter m_Converter;

        [DefaultValue(null)]
        public new IValueConverter Converter
        {
            get => m_Converter;
            set
            {
                m_Converter = value;
                // Each assignment replaces the base converter with a new wrapper. The getter
                // returns the inner converter, not the wrapper.
                base.Converter = new LocalizationConverter(m_Converter);
            }
        }

        public TranslateBindingExtension(string textId) : base(textId)
        {
            Mode = BindingMode.OneWay;
            // Converter is still null at this point, so the wrapper translates the raw bound
            // value.
            base.Converter = new LocalizationConverter(Converter);
        }

        public TranslateBindingExtension()
        {
            Mode = BindingMode.OneWay;
            base.Converter = new LocalizationConverter(Converter);
        }

        public string TextIdBinding
        {
            get => m_TextIdBinding;
            set
            {
                m_TextIdBinding = value;
                // Setting TextIdBinding sets Path, the same as passing a path to the constructor.
                Path = new System.Windows.PropertyPath(m_TextIdBinding, null);
            }
        }
    }
}
