using Siemens.Dalrilin.CPD.Common.Ui.Converters;
using Siemens.Dalrilin.CPD.Common.Ui;
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Common.Ui.Translation
{
    /// <summary>
    /// A multi-binding that formats the translated text of TextId using the bindings from
    /// Parameters. The translated text is always binding 0, and the parameters follow in the order
    /// written.
    /// </summary>
    public class TranslateExtension : MultiBinding
    {
        private string m_TextId;
        private string m_Parameters;

        /// <summary>
        /// Exposes a read-only copy, so bindings are added only through TextId and Parameters.
        /// </summary>
        public new ReadOnlyCollection<BindingBase> Bindings => new ReadOnlyCollection<BindingBase>(base.Bindings);

        public TranslateExtension(string textId) : this()
        {
            TextId = textId;
        }

        public TranslateExtension()
        {
            Mode = BindingMode.OneWay;
            Converter = StringFormatMultiConverter.Instance;
        }

        public string TextId
        {
            get => m_TextId;
            set
            {
                m_TextId = value;

                // Inserted at index 0 so the format text stays first, even if Parameters was set
                // before TextId. Each assignment inserts another binding.
                base.Bindings.Insert(0, new Binding($"[{m_TextId}]")
                {
                    Mode = BindingMode.OneWay,
                    Source = TranslationSource.Instance
                });
            }
        }

        public string Parameters
        {
            get => m_Parameters;
            set
            {
                m_Parameters = value;

                // Parameters are separated by '|'. Empty segments are skipped, so "a||b" gives two
                // parameters.
                foreach (var p in m_Parameters.Split('|', StringSplitOptions.RemoveEmptyEntries))
                {
                    // Must be tested before the plain "t:" prefix, because "t:{" also starts with
                    // "t:". A segment that lacks the closing brace adds no binding.
                    if (p.StartsWith("t:{", StringComparison.Ordinal))
                    {
                        // A parameter in the form t:{Path} binds the path and uses the bound value as text ID
                        // t:{Blub} => Blub will be bound as a parameter and used as text ID for this translation
                        if (p.EndsWith("}", StringComparison.Ordinal))
                        {
                            // Strips "t:{" and "}": "t:{Name}" becomes the path "Name".
                            var textId = p.Remove(p.Length - 1).Remove(0, 3);

                            base.Bindings.Add(new TranslateBindingExtension(textId));
                        }
                    }
                    else if (p.StartsWith("t:", StringComparison.Ordinal))
                    {
                        // A parameter in the form t:Text uses the rest of the parameter as text ID
                        // t:Text => "Text" will be translated and used as a parameter
                        var textId = p.Remove(0, 2);

                        base.Bindings.Add(new Binding($"[{textId}]")
                        {
                            Mode = BindingMode.OneWay,
                            Source = TranslationSource.Instance
                        });
                    }
                    else if (p.StartsWith("{", StringComparison.Ordinal))
                    {
                        // A parameter in the form {Path} is bound as a parameter
                        // {Text} => "Text" will be bound as a parameter
                        if (p.EndsWith("}", StringComparison.Ordinal))
                        {
                            // Strips the braces: "{Count}" becomes the path "Count". A segment
                            // without a closing brace is ignored.
                            var bindingPath = p.Remove(p.Length - 1).Remove(0, 1);

                            base.Bindings.Add(new Binding(bindingPath)
                            {
                                Mode = BindingMode.OneWay
                            });
                        }
                    }
                    else
                    {
                        // Parameter is not a binding
                        base.Bindings.Add(new Binding()
                        {
                            Source = p,
                        });
                    }
                }
            }
        }
    }
}
