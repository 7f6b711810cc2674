/*
 * Builds the print sections that every data source shares: general labels, the overall state with
 * its status icon, and a table of editor, notes and dates. It works for an accessor that is a
 * device or a group. Labels are translated through the format helper, and the status comes from
 * the status calculation service. Any other kind of accessor gives null. GetOverallState and
 * GetPropertiesData log failures under one shared header and return null, so callers must accept
 * null for each section. Derived classes pass the three services through the protected constructor
 * and may override GetGeneralLabels.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    public abstract class BaseDataSource
    {
        /// <summary>
        /// Shared error text for both logged failures below.
        /// </summary>
        public const string LogMessageErrorHeader = $"Exception occurred in printing";

        protected IFormatHelper FormatHelper { get; }

        protected ISizerStatusCalculationService StatusCalculationService { get; }

        protected ISizerLogging SizerLogging { get; }

        /// <summary>
        /// Stores the services as given, with no null checks, for use by every section builder.
        /// </summary>
        protected BaseDataSource(IFormatHelper formatHelper,
            ISizerStatusCalculationService statusCalculationService,
            ISizerLogging sizerLogging)
        {
            FormatHelper = formatHelper;
            StatusCalculationService = statusCalculationService;
            SizerLogging = sizerLogging;
        }

        public virtual GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor)
        {
            IReadOnlyDevice device = accessor as IReadOnlyDevice;
            IReadOnlyGroup accessorGroup = accessor as IReadOnlyGroup;
            // Null when the accessor is missing or is neither a device nor a group.
            if (accessor == null || device == null && accessorGroup == null)
            {
                return null;
            }

            // For a device, the owning group is used; for a group accessor, the group is the
            // accessor itself. If a device has no group, GroupName ends up null.
            IReadOnlyGroup group = device?.GetGroup() ?? accessorGroup;
            // DeviceNameText is the translated label, then ": ", then the accessor's name, for
            // example "<label>: Axis_1".
            return new GeneralLabelsData()
            {
                GroupName = group?.GetName(),
                DeviceName = accessor.GetName(),
                DeviceNameText = FormatHelper.GetTranslatedText("ID_DeviceProperties") + ": " + accessor.GetName(),
                DetailedInformationText = FormatHelper.GetTranslatedText("ID_Printing_MotorData"),
                SpecialProductPropertiesText = FormatHelper.GetTranslatedText("ID_Printing_SpecialProductProperties"),
                MessagesText = FormatHelper.GetTranslatedText("ID_Printing_Messages")
            };
        }

        public OverallState GetOverallState(IReadOnlyAccessor accessor)
        {
            IReadOnlyDevice device = accessor as IReadOnlyDevice;
            IReadOnlyGroup group = accessor as IReadOnlyGroup;
            // A null accessor also ends up here, because "as" turns null into null.
            if (device == null && group == null)
            {
                return null;
            }

            // If an accessor is both a group and a device, the group status wins. This lookup runs
            // before the try block, so its exceptions are not caught here.
            CalculationResultType? status = group != null ? StatusCalculationService.GetStatus(group) : StatusCalculationService.GetStatus(device);
            try
            {
                return new OverallState()
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_State"),
                    StateIcon = FormatHelper.RenderToByteArray(() => FormatHelper.GetIcon(status),
                    96d)
                };
            }
            catch (Exception e)
            {
                // The logger is always named after BaseDataSource, even when a derived class is
                // running.
                SizerLogging.GetLogger(nameof(BaseDataSource)).Error(e, LogMessageErrorHeader);
                return null;
            }
        }

        public TableData GetPropertiesData(IReadOnlyAccessor accessor)
        {
            IReadOnlyDevice device = accessor as IReadOnlyDevice;
            // Only extensible groups are handled here; a plain IReadOnlyGroup gives a null group
            // and so a null table. A device is tried first through the ?? chain.
            IReadOnlyExtensibleGroup group = accessor as IReadOnlyExtensibleGroup;
            (string editor, string comment, DateTime dateCreated, DateTime dateModified)? tuple = GetPropertiesDataFromDevice(device) ?? GetPropertiesDataFromGroup(group);

            // Reached when the accessor is neither a device nor an extensible group.
            if (tuple == null)
            {
                return null;
            }

            try
            {
                // If two translated labels come out equal, the dictionary initializer throws a
                // duplicate-key exception, and the catch below turns it into null.
                return new TableData()
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_SpecialProductProperties"),
                    DataDictionary = new Dictionary<string, string>
                    {
                        {FormatHelper.GetTranslatedText("ID_Printing_DeviceProperties_Editor"), tuple.Value.editor},
                        {FormatHelper.GetTranslatedText("ID_Printing_DeviceProperties_Notes"), tuple.Value.comment},
                        {FormatHelper.GetTranslatedText("ID_Printing_DeviceProperties_Created"), FormatHelper.DateTimeToString(tuple.Value.dateCreated)},
                        {FormatHelper.GetTranslatedText("ID_Printing_DeviceProperties_Changed"), FormatHelper.DateTimeToString(tuple.Value.dateModified)}
                    }
                };
            }
            catch (Exception e)
            {
                SizerLogging.GetLogger(nameof(BaseDataSource)).Error(e, LogMessageErrorHeader);
                return null;
            }
        }

        /// <summary>
        /// Returns null for a null device so that the ?? chain falls through to the group lookup.
        /// </summary>
        private (string, string, DateTime, DateTime)? GetPropertiesDataFromDevice(IReadOnlyDevice device)
        {
            if (device == null)
            {
                return null;
            }
            return (device.EditorName, device.ItemNotes, device.CreationTime, device.LastWriteTime);
        }

        /// <summary>
        /// Returns null for a null group, which makes GetPropertiesData return null when neither
        /// lookup matched.
        /// </summary>
        private (string, string, DateTime, DateTime)? GetPropertiesDataFromGroup(IReadOnlyExtensibleGroup group)
        {
            if (group == null)
            {
                return null;
            }
            return (group.EditorName, group.ItemNotes, group.CreationTime, group.LastWriteTime);
        }
    }
}
