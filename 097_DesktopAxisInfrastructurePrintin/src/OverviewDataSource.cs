/*
 * Gathers the sections of an axis overview printout by delegating to per-area data sources (axis,
 * motor, converter, line module, mechanical system, motion profile) passed to the constructor, and
 * adds translated labels through the inherited FormatHelper. Most getters pass one source's result
 * straight through. A few combine or choose: the motor's gear row is appended to the mechanics
 * transmission table, the inertia table is built from a motor tuple, and the converter section
 * picks one of three sources. Three getters catch NullReferenceException, log it with a shared
 * message and return null instead of propagating. The class keeps only readonly references set in
 * the constructor and no per-call state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.Infrastructure.Printing
{
    public class OverviewDataSource : BaseDataSource, IOverviewDataSource
    {
        private readonly IReadOnlyAxis _axis;
        private readonly IAxisDataSource _axisDataSource;
        private readonly IMotorDataSource _motorDataSource;
        private readonly IConverterDataSource _converterDataSource;
        private readonly ILineModuleDataSource _lineModuleDataSource;
        private readonly IMechanicalSystemDataSource _mechanicalSystemDataSource;
        private readonly IMotionProfileDataSource _motionProfileDataSource;
        /// <summary>
        /// Shared by the catch blocks in GetMotorDriveData, GetConverterData and GetMechanicsState,
        /// so all three log the same text under the OverviewDataSource logger name.
        /// </summary>
        private const string LogMessage = "NullReferenceException occurred in printing overview page";

        /// <summary>
        /// Both flags forward to the mechanical system source; OverviewReportProvider reads
        /// HasMechanicalSystem to choose between the Mechanics and NoMechanics layout modes.
        /// </summary>
        public bool HasMechanicalSystem => _mechanicalSystemDataSource.HasMechanicalSystem;
        public bool IsRotaryMechanicalSystem => _mechanicalSystemDataSource.IsRotaryMechanicalSystem;

        public OverviewDataSource(IReadOnlyAxis axis, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, IAxisDataSource axisDataSource, IMotorDataSource motorDataSource,
            IConverterDataSource converterDataSource, ILineModuleDataSource lineModuleDataSource, IMechanicalSystemDataSource mechanicalSystemDataSource,
            IMotionProfileDataSource motionProfileDataSource, ISizerLogging sizerLogging) : base(
            formatHelper, statusCalculationService, sizerLogging)
        {
            _axis = axis;
            _axisDataSource = axisDataSource;
            _motorDataSource = motorDataSource;
            _converterDataSource = converterDataSource;
            _lineModuleDataSource = lineModuleDataSource;
            _mechanicalSystemDataSource = mechanicalSystemDataSource;
            _motionProfileDataSource = motionProfileDataSource;
        }

        public override GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor)
        {
            // Only MessageCenterText is coalesced to an empty string when the translation returns
            // null; the other texts are stored exactly as returned.
            var data = new OverviewLabelsData
            {
                DeviceNameText = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Dim_Documentation"),
                DeviceName = _axisDataSource.GetName(),
                DetailedInformationText = GetMechanicsHeader(),
                SystemRequirementsText = FormatHelper.GetTranslatedText("ID_Printing_Overview_SystemRequirements"),
                SpecialProductPropertiesText = FormatHelper.GetTranslatedText("ID_Printing_SpecialProductProperties"),
                MessagesText = FormatHelper.GetTranslatedText("ID_Printing_Messages"),
                SourceText = FormatHelper.GetTranslatedText("ID_Source"),
                DrivesDataText = FormatHelper.GetTranslatedText("ID_Printing_Overview_DriveData"),
                MessageCenterText = FormatHelper.GetTranslatedText("ID_Printing_MessageCenter") ?? ""
            };

            return data;
        }

        private string GetMechanicsHeader()
        {
            var result = _mechanicalSystemDataSource.GetDetailedHeaderForOverview();
            // The suffix is appended only when there is neither a mechanical system nor a load but
            // a motor exists, so a motor-only selection gets its header followed by " - " and the
            // simple-selection text.
            if (!_mechanicalSystemDataSource.HasMechanicalSystemOrLoad && _motorDataSource.HasMotor)
            {
                result += " - " + FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_Header_SimpleSelection");
            }
            return result;
        }

        public MechanicsData GetMechanicsData()
        {
            var data = _mechanicalSystemDataSource.GetMechanicsDataForOverview();
            var row = _motorDataSource.GetGearDataForOverview();

            // A null gear row means the motor source has nothing to add, so the transmission table
            // keeps only the rows the mechanics source supplied.
            if (row != null)
            {
                data.Transmission.Rows.Add(row);
            }

            // Covers both an empty list from the mechanics source and a missing gear row, so an
            // empty transmission table carries no heading.
            if (!data.Transmission.Rows.Any())
            {
                data.Transmission.HeaderText = null;
            }

            return data;
        }

        public PrintableTable<ParameterRow> GetInertiaData()
        {
            // The tuple supplies all three values at once; totalLoadInertia may be null, and that
            // single value decides whether the load and ratio rows are printed.
            var (totalLoadInertia, motorInertia, ratio) = _motorDataSource.GetMotorInertiaForOverview();

            var table = new PrintableTable<ParameterRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_InertiaRatio")
            };

            // For linear-driven mechanics or a linear-driven motion profile only the heading is
            // cleared; the rows below are still added.
            if (_mechanicalSystemDataSource.IsLinearDrivenMechanicalSystem || _motionProfileDataSource.IsLinearDrivenMotionProfile)
            {
                table.HeaderText = null;
            }

            // Rows come out in the order load inertia, motor inertia, ratio; with no load inertia
            // the table holds just the motor row.
            if(totalLoadInertia != null)
            {
                table.Rows.Add(new ParameterRow
                {
                    Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_External_Symbol"),
                    Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_External"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(totalLoadInertia, UnitGroupId.Inertia, null, UnitId.KilogramSquaredMeter))
                });
            }

            // The motor inertia row is added unconditionally, in kilogram square metres like the
            // load row.
            table.Rows.Add(new ParameterRow
            {
                Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_Internal_Symbol"),
                Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_Internal"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(motorInertia, UnitGroupId.Inertia, null, UnitId.KilogramSquaredMeter))
            });

            if (totalLoadInertia != null)
            {
                // The ratio is formatted in the unitless group with no unit id, unlike the two
                // inertia rows.
                table.Rows.Add(new ParameterRow
                {
                    Symbol = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio_Symbol"),
                    Name = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio"),
                    Value = FormatHelper.FormatValueUnit(new NumericOutputValue(ratio, UnitGroupId.Unitless, null))
                });
            }

            return table;
        }

        public TableData GetMotionProfileData()
        {
            return _motionProfileDataSource.GetMotionProfileDataForOverview();
        }

        public MotorOverviewData GetMotorDriveData()
        {
            // A NullReferenceException from the motor source is logged and turned into a null
            // section.
            try
            {
                return _motorDataSource.GetMotorDataForOverview();
            }
            catch (NullReferenceException e)
            {
                SizerLogging.GetLogger(nameof(OverviewDataSource)).Error(e, LogMessage);
                return null;
            }
        }

        public ConverterOverviewData GetConverterData()
        {
            try
            {
                // The drive-system check is tested first, so when both it and the power-module
                // condition hold, the drive-system converter data wins.
                var isDriveSystem = _axisDataSource.IsAxis4DriveSystem;
                ConverterOverviewData converter;

                // All four conditions must hold: a combi axis, a line module source, a non-null
                // slot type (bound by the property pattern) and that slot type being internal.
                var isPowerModule = _axis.IsCombi() && _lineModuleDataSource is not null &&
                                    _axis.GetCombiSlotType() is { } slotType && slotType.IsInternal();

                if (isDriveSystem)
                {
                    converter = _motorDataSource.GetDriveSystemConverterDataForOverview();
                }
                else if (isPowerModule)
                {
                    // Combi details are looked up by this axis's id within the line module source.
                    converter = _lineModuleDataSource?.GetCombiOverviewDetails(_axis.Id);
                }
                else
                {
                    converter = _converterDataSource.GetConverterOverviewDetails();
                }

                // A null converter or one without a table is returned as is, so no header is set;
                // from here on TableData is known to be non-null.
                if (converter?.TableData is null)
                {
                    return converter;
                }
                
                var headerText = FormatHelper.GetTranslatedText("ID_Printing_Overview_FreqConvDriveData");
                
                // A multi-axis replaces the frequency-converter heading with the motor-module
                // heading.
                if (_axisDataSource.IsMultiAxis)
                {
                    headerText = FormatHelper.GetTranslatedText("ID_Printing_Overview_MotorModuleDriveData");
                }
                
                converter.TableData.HeaderText = headerText;

                return converter;
            }
            catch (NullReferenceException e)
            {
                // Unlike the other two catch blocks, SizerLogging is accessed with a
                // null-conditional here, so a missing logging service does not throw inside the
                // handler.
                SizerLogging?.GetLogger(nameof(OverviewDataSource)).Error(e, LogMessage);
                return null;
            }
        }

        public TableData GetMotionControlData()
        {
            return _axisDataSource.GetMotionControlDataForOverview();
        }

        public TableData GetProductCertificateData()
        {
            return _axisDataSource.GetProductCertificateDataForOverview();
        }

        public TableData GetSafetyFeaturesData()
        {
            return _axisDataSource.GetSafetyFeaturesDataForOverview();
        }

        /// <summary>
        /// Builds a certificates table that always has the heading and a dictionary; one entry,
        /// keyed by the translated textId, is added only when value has non-whitespace text,
        /// otherwise the dictionary stays empty.
        /// </summary>
        private TableData GetTableDataFromString(string value, string textId)
        {
            var data = new TableData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Certificates"),
                DataDictionary = new Dictionary<string, string>()
            };

            if (!string.IsNullOrWhiteSpace(value))
            {
                data.DataDictionary.Add(FormatHelper.GetTranslatedText(textId), value);
            }

            return data;
        }

        public OverallState GetMechanicsState(IReadOnlyAccessor accessor)
        {
            // A null accessor yields no mechanics state section.
            if (accessor is null)
            {
                return null;
            }
            // The accessor must also be an IReadOnlyExtensibleGroup for this cast; the load
            // container is the first child group whose GroupTypeId property equals the string form
            // of the load container type id.
            var loadContainer = ((IReadOnlyExtensibleGroup)accessor).GetGroups()
                                        .FirstOrDefault(g => g.GetProperty("GroupTypeId")
                                                              .Equals(Guids4Plugin.LoadContainerGroupTypeId.ToString()));

            // The mechanics device is the first device in that container whose type id matches any
            // load device id, compared as strings.
            var mechanics = loadContainer?.GetDevices().FirstOrDefault(mech => Guids4Plugin.LoadDeviceIds.Select(x => x.ToString()).Contains(mech.DeviceType.DeviceTypeId));

            // Either no load container or no matching device in it gives no section.
            if (mechanics is null)
            {
                return null;
            }

            try
            {
                // The state icon is produced by rendering FillStateIcon for the found device to a
                // byte array.
                return new OverallState
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_StateOfMechanics"),
                    StateIcon = FormatHelper.RenderToByteArray(() => FormatHelper.FillStateIcon(mechanics), 96)
                };
            }
            catch (NullReferenceException e)
            {
                SizerLogging.GetLogger(nameof(OverviewDataSource))
                            ?.Error(e, LogMessage);
                return null;
            }
        }

        public DeviceStatusMessagesData GetAllDeviceStatusMessages(IReadOnlyAccessor accessor)
        {
            return _axisDataSource.GetAllDeviceStatusMessages(accessor);
        }

        public ChartData GetMotorOuptutChart()
        {
            return _motionProfileDataSource.GetMotorOutputChart();
        }

        /// <summary>
        /// Explicit interface implementations route IBaseDataSource calls for properties and
        /// overall state to the BaseDataSource versions.
        /// </summary>
        TableData IBaseDataSource.GetPropertiesData(IReadOnlyAccessor accessor)
        {
            return base.GetPropertiesData(accessor);
        }

        OverallState IBaseDataSource.GetOverallState(IReadOnlyAccessor accessor)
        {
            return base.GetOverallState(accessor);
        }
    }
}
