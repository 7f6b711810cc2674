/*
 * Turns raw base-type product data into display-ready values for a converter list entry. The
 * constructor copies and formats the data once. It joins translated fieldbus names, wraps power
 * and utilization in unit-aware output values, and picks the dimensioning icon and whether it
 * shows. Derived classes then call one of the two derating helpers to replace the default tooltip
 * with translated lines.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Globalization.EnumTexts;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Siemens.Sizer.Significance;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Desktop.Converter.UI.Frontend.Common.Models
{
    /// <summary>
    /// Abstract, so a derived class chooses which derating helper fits its product kind and when to
    /// call it.
    /// </summary>
    public abstract class BaseBasetype4UI : BindableBase
    {
        public string FormattedOrderNumber { get; } = "<order number>";
        public string OrderNumber { get; }
        public int? SeriesId { get; }

        /// <summary>
        /// Name der Gerätereihe
        /// </summary>
        public string Series { get; protected set; } = "<name>";

        /// <summary>
        /// configuration of product
        /// </summary>
        public string Configuration { get; internal set; } = "<Installation info>";

        public NumericOutputValue RatedPower { get; }

        public string TypeOfConstruction { get; protected set; } = "<Type of construction>";
        public string Framesize { get; } = "<Framesize info>";
        public string FieldBus { get; } = "<FieldBus info>";
        public string CoolingMethod { get; } = "<cooling method>";

        /// <summary>
        /// Gets/sets the visibility of the dimensioning state icon.
        /// </summary>
        public Visibility DimensioningStateIconVisibility { get; set; }

        /// <summary>
        /// The state of this base type after dimensioning.
        /// </summary>
        public ImageSource DimensioningStateIcon { get; set; } = new BitmapImage();

        public BaseProductDataId DataId { get; protected set; }

        /// <summary>
        /// Creates the base type from the given data.
        /// </summary>
        protected BaseBasetype4UI(BaseBaseTypeData baseTypeData, string formattedOrderNumber, ISizerGlobalization globalization)
        {
            // An empty or null order number keeps the default text, and AddHyphens is never called
            // with it.
            if (!string.IsNullOrEmpty(formattedOrderNumber))
                FormattedOrderNumber = ArticleWithQuantity.AddHyphens(formattedOrderNumber);


            // With null data only FormattedOrderNumber is set. RatedPower and both utilizations
            // stay null, and the icon stays an empty bitmap. DimensioningStateIconVisibility keeps
            // its enum default, which is Visible.
            if (baseTypeData == null)
                return;

            OrderNumber = baseTypeData.OrderNumber;

            IsLowVoltageSupplySystem = baseTypeData.IsLowVoltageSupplySystem;

            // A null series keeps the default name, but SeriesId is copied either way.
            if (baseTypeData.Series != null)
            {
                Series = baseTypeData.Series;
            }
            SeriesId = baseTypeData.SeriesId;

            RatedPower = new NumericOutputValue(new SZDouble?(baseTypeData.RatedPower), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power);
            // The null-conditional gives a null value when DimensioningResults is missing, so a
            // NumericOutputValue is still created for both utilizations. Both are tagged with the
            // Current unit group.
            ThermUtilization = new NumericOutputValue(baseTypeData.DimensioningResults?.ThermalUtilization, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current);
            MaxUtilization = new NumericOutputValue(baseTypeData.DimensioningResults?.MaxUtilization, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current);

            var imageProvider = new ImageProvider(globalization);
            DimensioningStateIcon = imageProvider.GetDimensioningIcon4ConverterState(baseTypeData.DimensioningStatus);
            // The icon is hidden only when a status exists and its Ok_Applicability is Ok. A null
            // status, or any other result, shows it.
            DimensioningStateIconVisibility = (baseTypeData.DimensioningStatus is { Ok_Applicability: ValidationResult.Ok }) ? Visibility.Collapsed : Visibility.Visible;

            Framesize = baseTypeData.FrameSize;
            // Stores the cooling method's text id, not a translated text, unlike the fieldbus
            // names below.
            CoolingMethod = baseTypeData.CoolingMethod.GetTextId();
            ProductAvailableInDatabase = baseTypeData.ProductAvailableInDatabase;

            if (baseTypeData.FieldBus != null)
            {
                // Resetting to empty means a present but empty fieldbus list shows an empty string
                // rather than the default text.
                FieldBus = string.Empty;
                foreach (var singleFieldbus in baseTypeData.FieldBus)
                {
                    // The separator is added only once text exists. For entries A and B the result
                    // is "A, B". If the first translation is blank, no separator is added before
                    // the second.
                    if (!string.IsNullOrWhiteSpace(FieldBus))
                    {
                        FieldBus += ", ";
                    }
                    FieldBus += globalization.GetTranslatedText(singleFieldbus.GetTextId(), globalization.GetCurrentCulture());
                }
            }
        }

        /// <summary>
        /// Builds the converter tooltip from a start line plus one line for each set reason flag,
        /// in a fixed order, joined by "\n". For AmbientCondition|PulseFrequency it has three
        /// lines. Null factors or Reason None leave the current tooltip untouched, and visibility
        /// is not changed here.
        /// </summary>
        protected void SetDeratingIconTooltip4Converters(DeratingFactors deratingFactors, ISizerGlobalization globalization, CultureInfo cultureInfo)
        {
            if (deratingFactors is null || deratingFactors.Reason == DeratingReason.None)
            {
                return;
            }

            System.Text.StringBuilder tooltip = new System.Text.StringBuilder();

            tooltip.Append(globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_Startline", cultureInfo));

            if (deratingFactors.Reason.HasFlag(DeratingReason.AmbientCondition))
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_AmbientConditions", cultureInfo)}");
            }

            if (deratingFactors.Reason.HasFlag(DeratingReason.LineVoltage))
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_LineVoltage", cultureInfo)}");
            }

            if (deratingFactors.Reason.HasFlag(DeratingReason.PulseFrequency))
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_PulseFrequency", cultureInfo)}");
            }

            if (deratingFactors.Reason.HasFlag(DeratingReason.OutputFrequency))
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_LowOutputFrequencies", cultureInfo)}");
            }
            if (deratingFactors.Reason.HasFlag(DeratingReason.Igbt))
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_IGBT", cultureInfo)}");
            }

            this.DeratingIconTooltip = tooltip.ToString();
        }

        /// <summary>
        /// The line-module variant judges line voltage by Factor4LineVoltage rather than the
        /// LineVoltage flag. Below 1 adds a derated line, above 1 adds an uprated line, and exactly
        /// 1 adds neither. It also uses the combi ambient text and checks ParallelConnection.
        /// </summary>
        protected void SetDeratingIconTooltip4LineModule(DeratingFactors deratingFactors, ISizerGlobalization globalization, CultureInfo cultureInfo)
        {
            if (deratingFactors is null || deratingFactors.Reason == DeratingReason.None)
            {
                return;
            }

            System.Text.StringBuilder tooltip = new System.Text.StringBuilder();

            tooltip.Append(globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_Startline", cultureInfo));

            // For example, a factor of 0.9 yields the start line plus "Power_Derated". A factor of
            // 1.1 yields "Power_Uprated".
            if (deratingFactors.Factor4LineVoltage < 1)
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_Power_Derated", cultureInfo)}");
            }
            else if (deratingFactors.Factor4LineVoltage > 1)
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_Power_Uprated", cultureInfo)}");
            }

            if (deratingFactors.Reason.HasFlag(DeratingReason.AmbientCondition))
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Combi_Derating_Tooltip_AmbientConditions", cultureInfo)}");
            }
            if (deratingFactors.Reason.HasFlag(DeratingReason.ParallelConnection))
            {
                tooltip.Append($"\n{globalization.GetTranslatedText("Sizer_ID_Converter_Derating_Tooltip_ParallelConnection", cultureInfo)}");
            }

            // Replaces the whole tooltip, including any text set by an earlier call.
            this.DeratingIconTooltip = tooltip.ToString();
        }

        public bool ProductAvailableInDatabase { get; }
        /// <summary>
        /// Set once from the data; it stays false when the constructor returns early on null data.
        /// </summary>
        public bool IsLowVoltageSupplySystem { get; }
        /// <summary>
        /// Gets/sets the visibility of the derating icon.
        /// </summary>
        public Visibility DeratingIconVisibility { get; set; } = Visibility.Collapsed;
        /// <summary>
        /// Thermal utilization.
        /// </summary>
        public NumericOutputValue ThermUtilization { get; }
        /// <summary>
        /// Maximum utilization.
        /// </summary>
        public NumericOutputValue MaxUtilization { get; }
        /// <summary>
        /// Tooltip of the derating icon.
        /// </summary>
        public string DeratingIconTooltip { get; set; } = "ID_BasetypeDeratedTooltip";
    }
}
