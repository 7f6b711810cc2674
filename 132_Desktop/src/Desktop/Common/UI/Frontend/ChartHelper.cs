namespace Desktop.Common.UI.Frontend
{
    /// <summary>
    /// Builds chart legend and symbol templates as XAML text, meant to be parsed at runtime by the
    /// caller.
    /// </summary>
    public static class ChartHelper
    {
        
        /// <summary>
        /// Generates xaml string for individual chart templates based upon the given template type, template kind and template parameters. 
        /// </summary>
        /// <param name="templateType">The template type e.g. 'ControlTemplate'.</param>
        /// <param name="templateKind">The curve symbols kind e.g. 'Cross', 'Circle'.</param>
        /// <param name="parameters">Optional. The parameters to be set on the curve symbol. Defaults to null.</param>
        /// <returns>A <see cref="string"/> that represents the markup/xaml of the template, or an empty string if the template type is unknown.</returns>
        public static string GetTemplateText(
            string templateType,
            string templateKind,
            string parameters = null)
        {
            // Both namespaces must be declared on the root element, because XAML parsed on its own
            // has no surrounding document to inherit them from.
            const string xamlNamespaceDeclarations =
                        @"xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" " +
                        @"xmlns:sizerUi=""http://schemas.siemens.com/winfx/sizer/xaml"" ";
            
            // The symbol element name is formed by appending templateKind to "CurveSymbol", so a
            // kind of "Cross" yields CurveSymbolCross. The parameters are inserted as raw
            // attribute text, and a null value adds nothing.
            var controlTemplate = $"<ControlTemplate {xamlNamespaceDeclarations}>" +
                                  $"<sizerUi:CurveSymbol{templateKind} {parameters}/>" +
                                  $"</ControlTemplate>";

            // The doubled braces escape the interpolation, so the output keeps a literal {Binding
            // Path=SeriesId}. That binding resolves against each legend item's data context.
            var dataTemplate = $@"
<DataTemplate {xamlNamespaceDeclarations}>
    <StackPanel 
        HorizontalAlignment=""Left""
        Orientation=""Horizontal"">
        <sizerUi:CurveSymbol{templateKind} {parameters}/>
        <sizerUi:TranslatedTextControl 
            TextId=""{{Binding Path=SeriesId}}"" 
            VerticalAlignment=""Center"">
        </sizerUi:TranslatedTextControl>
    </StackPanel>
</DataTemplate>";

            var templateText = string.Empty;

            // The match is exact and case-sensitive. Any other type, including null, falls through
            // and returns the empty string.
            switch (templateType)
            {
                case "ControlTemplate":
                    templateText = controlTemplate;
                    break;
                case "DataTemplate":
                    templateText = dataTemplate;
                    break;
            }

            return templateText;
        }
    }
}
