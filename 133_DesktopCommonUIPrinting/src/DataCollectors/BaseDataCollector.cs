/*
 * Gathers the parts of a printed report that do not depend on the report type, for a device or a
 * group: header labels, a table of item properties and a rendered status icon. Texts come from the
 * injected format helper's translations. The state icon is produced by handing an image factory to
 * the injected render delegate. Each getter first checks the accessor's runtime type and returns
 * null when it does not fit; it also returns null, after logging, when building the result throws.
 * Initialize and Deinitialize are empty virtual hooks that derived collectors can override.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.Helpers;
using Shared.Common.DomainModel.Commons.Enums;
using Cyravex.Plugin;

using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;

using System.Globalization;
using System.Windows.Controls;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;

namespace Desktop.Common.UI.Printing.DataCollectors
{
    public class BaseDataCollector : IBaseDataCollector
    {
        /// <summary>
        /// Name under which the logger is requested from the logging service.
        /// </summary>
        private const string SIZER_PRINTING_LOG = "Sizer4Printing";

        private readonly ISizerLogging _sizerLogging;

        /// <summary>
        /// Looked up again on every access and null when no logging service was injected, which is
        /// why every log call uses the null-conditional operator.
        /// </summary>
        public ISizerLogger Logger => _sizerLogging?.GetLogger(SIZER_PRINTING_LOG);

        public IStatusCalculationService StatusCalculationService { get; }

        /// <summary>
        /// Takes a factory that builds the visual, plus a resolution, and returns the rendered
        /// result as bytes; the factory is only called inside the delegate.
        /// </summary>
        public Func<Func<object>, double, byte[]> RenderToByteArray { get; }

        public IFormatHelper FormatHelper { get;  }

        /// <summary>
        /// Resolution handed to the render delegate when the state icon is rendered.
        /// </summary>
        protected const double DefaultResolution = 96;

        /// <summary>
        /// Converts the validation result to a calculation result type first, because the format
        /// helper builds icons only from that type.
        /// </summary>
        protected Image StatusIconGenerate(ValidationResult result) => FormatHelper.GetIcon(FormatHelper.ValidResult2CalcResType(result));
        
        public BaseDataCollector(IStatusCalculationService statusCalculationService,
            IFormatHelper formatHelper,
            Func<Func<object>, double, byte[]> renderToByteArrayFunc,
            ISizerLogging sizerLogging)
        {
            StatusCalculationService = statusCalculationService;
            FormatHelper = formatHelper;

            _sizerLogging = sizerLogging;
            
            RenderToByteArray = renderToByteArrayFunc;
        }

        public virtual void Initialize(IReadOnlyAccessor accessor, CultureInfo culture)
        {
        }

        public virtual void Deinitialize()
        {
        }

        /// <summary>
        /// Accepts either a device or a group; GroupName is filled only for a device (its parent
        /// group) and stays null when the accessor is itself a group.
        /// </summary>
        public virtual GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            IReadOnlyDevice device = accessor as IReadOnlyDevice;
            IReadOnlyGroup group = accessor as IReadOnlyGroup;

            if (device is null && group is null)
            {
                return null;
            }

            if (culture is null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }

            // Null for a group accessor, so GroupName ends up null.
            IReadOnlyGroup parentGroup = device?.GetGroup();

            try
            {
                return (new GeneralLabelsData
                {
                    GroupName = parentGroup?.GetName(),
                    DeviceName = accessor.GetName(),
                    DeviceNameText = FormatHelper.GetTranslatedText("ID_DeviceProperties") + ": " + accessor.GetName(),
                    DetailedInformationText = FormatHelper.GetTranslatedText("ID_Printing_MotorData"),
                    SpecialProductPropertiesText = FormatHelper.GetTranslatedText("ID_Printing_SpecialProductProperties"),
                    MessagesText = FormatHelper.GetTranslatedText("ID_Printing_Messages"),
                    MotorCharacteristicsText = FormatHelper.GetTranslatedText("ID_MotorCharacteristics"),
                    MechanicalBrakeText = FormatHelper.GetTranslatedText("ID_Printing_Brake_ApplicationTimeAdditionalInfo")


                });
            }
            catch (Exception e)
            {
                Logger?.Error(e, "Exception occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Not virtual, unlike the other getters; when the accessor is a device its values win,
        /// otherwise those of the extensible group are used, and both timestamps are formatted with
        /// the culture's date format.
        /// </summary>
        public TableData GetPropertiesData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            IReadOnlyDevice device = accessor as IReadOnlyDevice;
            IReadOnlyExtensibleGroup group = accessor as IReadOnlyExtensibleGroup;

            if (device is null && group is null)
            {
                return null;
            }

            if (culture is null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }

            try
            {
                // The dictionary initializer adds entries one by one, so two equal translated
                // labels or a null label throw; the catch below then logs and returns null instead
                // of a table.
                TableData tableData = new()
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_SpecialProductProperties"),
                    DataDictionary = new Dictionary<string, string>
                    {
                        { FormatHelper.GetTranslatedText("ID_Printing_DeviceProperties_Editor"), device != null ? device.EditorName : group.EditorName },
                        { FormatHelper.GetTranslatedText("ID_Printing_DeviceProperties_Notes"), device != null? device.ItemNotes : group.ItemNotes },
                        { FormatHelper.GetTranslatedText("ID_Printing_DeviceProperties_Created"), device != null ? device.CreationTime.ToString(culture.DateTimeFormat) : group.CreationTime.ToString(culture.DateTimeFormat)  },
                        { FormatHelper.GetTranslatedText("ID_Printing_DeviceProperties_Changed"), device != null ? device.LastWriteTime.ToString(culture.DateTimeFormat) : group.LastWriteTime.ToString(culture.DateTimeFormat)  }
                    }
                };

                return tableData;
            }
            catch (Exception e)
            {
                Logger?.Error(e, "Exception occured in printing");
                return null;
            }
        }

        public virtual OverallState GetOverallState(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // Only devices have an overall state; groups and other accessors get null.
            if (accessor is not IReadOnlyDevice device)
            {
                return null;
            }

            if (culture is null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }

            try
            {
                // The icon control is only created when the render delegate invokes the lambda,
                // and it asks the status service for the device's current status at that moment.
                return new OverallState
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_State"),
                    StateIcon = RenderToByteArray.Invoke(() => FormatHelper.FillStateIcon(device, StatusCalculationService), DefaultResolution)
                };
            }
            catch (Exception e)
            {
                // Logged as a warning, while the other getters log failures as errors.
                Logger?.Warning(e, "Exception occured in printing");
                return null;
            }
        }
    }
}
