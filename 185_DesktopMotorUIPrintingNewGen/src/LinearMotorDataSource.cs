/*
 * Supplies the linear-motor part of the print and PDF overview for one axis. The constructor calls
 * the linear motor details service once, through an input factory built from the axis and the
 * injected factories, and caches the result with its terminal voltage, DC link voltage and
 * converter series id. The IMotorDataSource members read only that cached snapshot to build the
 * header text, catalog rows, characteristic curve image, operating points table and operational
 * data table. Members that only make sense for rotating drives (inertia, converter, gear) return
 * nulls. Curve and legend images are rendered synchronously through the calling thread's
 * dispatcher.
 */
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons.XamlImageHelper;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Desktop.Motor.UI.PrintingNewGen
{
    /// <summary>
    /// Data source for linear motors in print new gen mode.
    /// This class provides data formatted for printing and PDF layout display for linear motors only.
    /// </summary>
    public class LinearMotorDataSource : MotorDataSourceBase, IMotorDataSource
    {
        #region Properties

        /// <summary>
        /// Current axis being processed
        /// </summary>
        public IReadOnlyAxis Axis { get; }

        /// <summary>
        /// Service for retrieving image identifiers
        /// </summary>
        public ISS_GetImageId GetImageId { get; }

        /// <summary>
        /// Helper for formatting numeric values with appropriate units and display settings
        /// </summary>
        public IFormatHelper FormatHelper { get; }

        /// <summary>
        /// Service for creating characteristic motor curves
        /// </summary>
        public IMotorCurveCreator CurveCreator { get; }

        /// <summary>
        /// Service for converting numeric values between different units of measurement
        /// </summary>
        public IUnitConverter UnitConverter { get; }

        /// <summary>
        /// Service for retrieving detailed linear motor information by base type ID
        /// </summary>
        public IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> GetLinearMotorDetails { get; }

        /// <summary>
        /// Database adapter service for retrieving motor-related data from the database
        /// </summary>
        public IDBAdapterForMotors DbAdapterForMotors { get; }

        /// <summary>
        /// Service for retrieving specialized motor data required for printing and overview generation
        /// </summary>
        public IMotorDataForMotorPrint MotorDataForMotorPrint { get; }

        /// <summary>
        /// Service for retrieving motor configuration results and analysis data
        /// </summary>
        public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }

        /// <summary>
        /// Service for creating linear motor-specific load data sources and analysis providers
        /// </summary>
        public ILoadDataProviderForLinearMotorsFactory LoadDataProviderForLinearMotorsFactory { get; }

        /// <summary>
        /// Factory for creating various auxiliary interfaces used in motor processing workflows
        /// </summary>
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        /// <summary>
        /// Linear motor details result from service call
        /// </summary>
        private GetLinearMotorDetailsResult? LinearMotorDetailsResult { get; }

        /// <summary>
        /// Motor terminal voltage (from LinearMotorDetailsResult.MotorVoltageData.MotorTerminalVoltage)
        /// </summary>
        private double? TerminalVoltage { get; }

        /// <summary>
        /// DC link voltage (from LinearMotorDetailsResult.MotorVoltageData.DcLinkVoltage)
        /// </summary>
        private double? DcLinkVoltage { get; }

        /// <summary>
        /// Series ID of the assumed or selected converter
        /// </summary>
        private int? ConverterSeriesId { get; }

        #endregion

        /// <summary>
        /// All dependencies are stored before the details service is called, because that call
        /// reads Axis, GetLinearMotorDetails, both factories and AuxiliaryInterfacesFactory. The
        /// service is therefore queried once, at construction time. Later changes to the axis are
        /// not reflected in this instance, since every cached property is get-only.
        /// </summary>
        public LinearMotorDataSource(
            IReadOnlyAxis axis,
            ISS_GetImageId getImageId,
            IFormatHelper formatHelper,
            IMotorCurveCreator curveCreator,
            IUnitConverter unitConverter,
            IDownloadableDatasheet downloadableDatasheet,
            IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> getLinearMotorDetails,
            IDBAdapterForMotors dbAdapterForMotors,
            IMotorDataForMotorPrint motorDataForMotorPrint,
            IConfigurationResultsProviderFactory configurationResultsProviderFactory,
            ILoadDataProviderForLinearMotorsFactory loadDataProviderForLinearMotorsFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(downloadableDatasheet)
        {
            Axis = axis;
            GetImageId = getImageId;
            FormatHelper = formatHelper;
            CurveCreator = curveCreator;
            UnitConverter = unitConverter;
            GetLinearMotorDetails = getLinearMotorDetails;
            DbAdapterForMotors = dbAdapterForMotors;
            MotorDataForMotorPrint = motorDataForMotorPrint;
            ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
            LoadDataProviderForLinearMotorsFactory = loadDataProviderForLinearMotorsFactory;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            // Must follow every assignment above. It stays null when the axis has no motor or no
            // service input could be built, and every member below checks for that case.
            LinearMotorDetailsResult = GetLinearMotorDetailsResult();
            // The voltages and the series id stay null when the result, its MotorVoltageData or
            // the series info is missing. They are passed unchanged to the motoring and generating
            // power calculation.
            TerminalVoltage = LinearMotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage;
            DcLinkVoltage = LinearMotorDetailsResult?.MotorVoltageData?.DcLinkVoltage;
            ConverterSeriesId = LinearMotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId;
        }

        #region IMotorDataSource Interface Implementation

        /// <summary>
        /// Elements by position are the series name, rated power formatted in kW, velocity at rated
        /// force in m/min, thermal static force in N, and rated force in N. Each value is formatted
        /// with 3 as the second argument. The last element is 1 when data is present.
        /// </summary>
        public (string name, string euArticle, string ulArticle, string cccArticle, string euTechnicalData, int order) GetMotorDataForCommonOverview()
        {
            // Without a motor or product data, all five strings are empty and the last element is
            // 0, so callers get a neutral tuple instead of null.
            if (Axis.GetMotor() is null || LinearMotorDetailsResult?.MotorProductData is null)
                return (string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, NumberOfMotorsMounted: 0);

            return (LinearMotorDetailsResult.MotorProductData.BasicData.SeriesName,
                    FormatHelper.FormatValueUnit(LinearMotorDetailsResult.MotorProductData.OpData.P_Rated, 3, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Power, Siemens.Sizer.UnitHandling.Ids.UnitId.kW), 
                    FormatHelper.FormatValueUnit(LinearMotorDetailsResult.MotorProductData.OpData.V_at_FRated, 3, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LinearVelocity, Siemens.Sizer.UnitHandling.Ids.UnitId.m_per_min),
                    FormatHelper.FormatValueUnit(LinearMotorDetailsResult.MotorProductData.OpData.F_0_Thermal, 3, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Force, Siemens.Sizer.UnitHandling.Ids.UnitId.N), 
                    FormatHelper.FormatValueUnit(LinearMotorDetailsResult.MotorProductData.OpData.F_Rated, 3, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Force, Siemens.Sizer.UnitHandling.Ids.UnitId.N), 
                    NumberOfMotorsMounted: 1);
        }
        /// <summary>
        /// Returns null rather than a partially filled object when the axis has no motor or the
        /// cached details are missing.
        /// </summary>
        public MotorOverviewData GetMotorDataForOverview()
        {
            var motor = Axis.GetMotor();
            if (motor is null) return null;

            if (LinearMotorDetailsResult is null) return null;

            // The catalog rows may still be empty here if the product data has no OpData.
            // GetMotorData returns an empty list in that case rather than failing.
            var motorData = GetMotorData();
            // The header is built from the primary order number of the configuration with hyphens
            // inserted, together with the axis, via a base class helper.
            var motorHeaderText = FormatMotorHeaderText(motor.GetOrderNumbersForConfiguration().PrimaryOrderNumber.AddHyphens(), Axis, FormatHelper);
            // The curve image, the operating points table and the operational table are produced
            // together from the same cached details result.
            var (characteristicCurveByteArray, operationPointsData, operationalData) = GetPropertiesDataForOverview();
            return new MotorOverviewData
            {
                HeaderText = motorHeaderText,
                CatalogData = new PrintableTable<MotorOverviewDataRow>
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_MotorDriveData"),
                    Rows = motorData
                },
                ProductImage = GetProductImageForMotor(Axis, FormatHelper, GetImageId),
                MotorPropertiesHeaderText = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorProperties"),
                MotorOutputHeaderText = FormatHelper.GetTranslatedText("ID_Print_MotionProfileMotorOutput_CurveHeader"),
                CharacteristicCurve = characteristicCurveByteArray,
                OperationPointsData = operationPointsData,
                OperationalData = operationalData,
                DatasheetLink = GetDatasheetLink(Axis, FormatHelper)
            };
        }

        /// <summary>
        /// Always all three nulls, regardless of the axis state.
        /// </summary>
        public (double? motorModuleInertia, double? totalInertiaWithMotor, double? totalInertiaWithoutMotor) GetMotorInertiaForOverview()
        {
            // Inertia is not relevant for linear motors since they don't rotate
            return (null, null, null);
        }

        /// <summary>
        /// Linear motor overviews carry no converter section, so callers always receive null here.
        /// </summary>
        public ConverterOverviewData? GetDriveSystemConverterDataForOverview()
        {
            return null;
        }

        /// <summary>
        /// Always null, consistent with IsGearedMotor being false.
        /// </summary>
        public TransmissionRow? GetGearDataForOverview()
        {
            return null;
        }

        /// <summary>
        /// Delegates to the base class check for this axis. It does not consider whether the
        /// details service returned data.
        /// </summary>
        public bool HasMotor => HasMotor(Axis);
        public bool IsGearedMotor => false; // Linear motors don't have gears
        #endregion


        #region Helper Methods

        /// <summary>
        /// Gets motor data for the overview display
        /// </summary>
        /// <returns>List of linear motor data rows</returns>
        internal List<MotorOverviewDataRow> GetMotorData()
        {
            // An empty list, never null, is returned for every missing-data case, so callers can
            // bind it directly as table rows.
            var motorData = new List<MotorOverviewDataRow>();

            if (Axis.GetMotor() is null)
            {
                return motorData;
            }

            if(LinearMotorDetailsResult is null)
                return motorData;

            // Both null checks are kept even though the guard above already excludes a null
            // result, so OpData alone can still end the method.
            var primaryOpData = LinearMotorDetailsResult?.MotorProductData?.OpData;
            if (primaryOpData is null) 
                return motorData;

            // The label uses HTML subscripts. For example, translations "v", "F" and "rated" would
            // give "v<sub>F rated</sub> / F<sub>rated</sub> / I<sub>rated</sub>" as the label of
            // the first row.
            var velocityHtml = $"{FormatHelper.GetTranslatedText("ID_Velocity_v")}<sub>{FormatHelper.GetTranslatedText("ID_Force_F") + " " + FormatHelper.GetTranslatedText("ID_Rated")}</sub> / {FormatHelper.GetTranslatedText("ID_Force_F")}<sub>{FormatHelper.GetTranslatedText("ID_Rated")}</sub>" +
                                $" / I<sub>{FormatHelper.GetTranslatedText("ID_Rated")}</sub>";
            // The three rated values are formatted in m/min, N and A. The extra true and null
            // arguments are passed the same way for all three.
            var ratedVelo = FormatHelper.FormatValueUnit(primaryOpData.V_at_FRated, 3, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LinearVelocity, Siemens.Sizer.UnitHandling.Ids.UnitId.m_per_min, true, null);
            var ratedForce = FormatHelper.FormatValueUnit(primaryOpData.F_Rated, 3, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Force, Siemens.Sizer.UnitHandling.Ids.UnitId.N, true, null);
            var ratedCurrent = FormatHelper.FormatValueUnit(primaryOpData.I_Rated, 3, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current, Siemens.Sizer.UnitHandling.Ids.UnitId.A, true, null);
            // The value column joins the three formatted values with " / ", in the same order as
            // the label: velocity, force, current.
            var veloFormVal = $"{ratedVelo} / {ratedForce} / {ratedCurrent}";
            motorData.Add(new MotorOverviewDataRow(velocityHtml, veloFormVal));

            // The variables are reused for the second row. A missing translation becomes an empty
            // string instead of null, so the row always gets two strings.
            velocityHtml = FormatHelper.GetTranslatedText("ID_CoolingMethod") ?? "";
            // The cooling method's text id is looked up first and then translated, so the cell
            // shows localized text rather than the enum value.
            veloFormVal = FormatHelper.GetTranslatedText(primaryOpData.CoolingMethod.GetTextId()) ?? "";
            motorData.Add(new MotorOverviewDataRow(velocityHtml, veloFormVal));
            
            return motorData;
        }

        /// <summary>
        /// Combines three independent builders into one tuple. Each builder tolerates a null
        /// details result on its own.
        /// </summary>
        private (byte[] CharacteristicCurveByteArray,
            PrintableTableGeneric<MotorOverviewOperationPointsRow,
            MotorOperationPointsTableHeader> MotorOperationPoint,
            TableData MotorOperationalData) GetPropertiesDataForOverview()
        {
            // The cached result is passed as is, and may be null. How the chart handles null
            // depends on the curve creator.
            var characteristicCurveByteArray = CreateLinearMotorCharacteristicCurve(LinearMotorDetailsResult);
            var operationPointsData = GetOperationPointsData();

            var operationalData = GetOperationalData();
            return (characteristicCurveByteArray, operationPointsData, operationalData);
        }

        /// <summary>
        /// The chart is created inside the render callback and turned into image bytes. Running it
        /// through Dispatcher.CurrentDispatcher.Invoke executes it synchronously on the calling
        /// thread's dispatcher, which WPF creates if the thread has none.
        /// </summary>
        private byte[] CreateLinearMotorCharacteristicCurve(GetLinearMotorDetailsResult? motorDetailsResult)
        {
            return Dispatcher.CurrentDispatcher.Invoke(() =>
                FormatHelper.RenderToByteArray(() => CurveCreator.CreateLinearMotorChart(motorDetailsResult)));
        }

        /// <summary>
        /// Runs only from the constructor. A null return means no motor, or no input could be
        /// created. Otherwise the result of the synchronous service request is cached.
        /// </summary>
        private GetLinearMotorDetailsResult? GetLinearMotorDetailsResult()
        {
            if (Axis.GetMotor() is null)
                return null;
            var motorInput = CreateGetLinearMotorDetailsServiceInputData();
            if (motorInput is null)
                return null;
            return GetLinearMotorDetails.RequestSync(motorInput);
        }

        /// <summary>
        /// The table is always returned with a header and a dictionary, possibly empty. Rows are
        /// added in a fixed order: frequency, terminal voltage, motoring power, generating power.
        /// </summary>
        private TableData GetOperationalData()
        {
            var motorOperationalData = new TableData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorOperational"),
                DataDictionary = new Dictionary<string, string>()
            };

            // The frequency and voltage rows appear only when dimensioning data exists. The
            // voltage comes from the cached MotorVoltageData, not from the dimensioning data.
            if (LinearMotorDetailsResult?.CompleteDimensioningData is not null)
            {
                // Add data that is directly accessible from the service result
                motorOperationalData.DataDictionary.Add(FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"),
                    FormatHelper.FormatValueUnit(new NumericOutputValue(LinearMotorDetailsResult.CompleteDimensioningData.RequiredOutputFrequency, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LinearFrequency, null)));
                // Adding a second entry with the same translated label would throw, because
                // Dictionary.Add rejects duplicate keys. All four labels here come from different
                // text ids.
                motorOperationalData.DataDictionary.Add(FormatHelper.GetTranslatedText("ID_MotorTerminalVoltage"),
                    FormatHelper.FormatValueUnit(new NumericOutputValue(TerminalVoltage, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Voltage, null)));
            }
 
            // Retrieve the motoring and generating power using the motor data service
            if (MotorDataForMotorPrint != null)
            {
                // The power calculation receives the cached values directly, including nulls when
                // the details result was missing. Each returned power is nullable and handled
                // separately.
                var (motoringPower, generatingPower) = MotorDataForMotorPrint.GetMotoringAndGeneratingPower(TerminalVoltage, DcLinkVoltage, ConverterSeriesId);
                // The service value is treated as watts and converted to kilowatts before
                // formatting. For example, 1500 W becomes 1.5 kW. If a power is null, its row is
                // simply left out.
                if (motoringPower.HasValue)
                {
                    // Convert the motoring power value to kW and format it
                    double convertedMotoringPower = UnitConverter.Convert(motoringPower.Value, Siemens.Sizer.UnitHandling.Ids.UnitId.W, Siemens.Sizer.UnitHandling.Ids.UnitId.kW);
                    motorOperationalData.DataDictionary.Add(FormatHelper.GetTranslatedText("ID_MotoringPower"),
                        FormatHelper.FormatValueUnit(new NumericOutputValue(convertedMotoringPower, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LinearPower, null)));
                }
                
                // Uses the same W to kW conversion and LinearPower formatting as the motoring
                // power, but as an independent row.
                if (generatingPower.HasValue)
                {
                    double convertedGeneratingPower = UnitConverter.Convert(generatingPower.Value, Siemens.Sizer.UnitHandling.Ids.UnitId.W, Siemens.Sizer.UnitHandling.Ids.UnitId.kW);
                    // Convert the generating power value to kW and format it
                    motorOperationalData.DataDictionary.Add(FormatHelper.GetTranslatedText("ID_GeneratingPower"),
                        FormatHelper.FormatValueUnit(new NumericOutputValue(convertedGeneratingPower, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LinearPower, null)));
                }
            }
            // The dictionary keeps insertion order in practice, which is the order the rows appear
            // when printed.
            return motorOperationalData;
        }
        /// <summary>
        /// The header fields named Torque and Speed are filled with the force and velocity
        /// captions, because the shared row type is also used for rotating motors.
        /// </summary>
        private PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader> GetOperationPointsData()
        {
            var motorOperationPointsData = new PrintableTableGeneric<MotorOverviewOperationPointsRow, MotorOperationPointsTableHeader>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_MotorOperatingPoints"),
                Headers = new MotorOperationPointsTableHeader
                {
                    Torque = FormatHelper.GetTranslatedText("ID_Force"),
                    Speed = FormatHelper.GetTranslatedText("ID_Velocity"),
                    Utilization = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Utilization"),
                },
                Rows = new List<MotorOverviewOperationPointsRow>()
            };

            // Without dimensioning data the table keeps only its header and zero rows.
            var dimensioningData = LinearMotorDetailsResult?.CompleteDimensioningData;
            if (dimensioningData is null) 
                return motorOperationPointsData;

            //add data rows if available
            motorOperationPointsData.Rows.Add(new MotorOverviewOperationPointsRow
            {
                LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() =>
                        FormatHelper.RenderToByteArray(() => XamlImageHelper.GetImageObject("Desktop.Common.UI\\Controls.CurveSymbolRedCross4Print.xaml"))),
                Torque = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.ThermalLoadPoint?.Y, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LinearForce, null)),
                Speed = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.ThermalLoadPoint?.X, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Velocity, null)),
                Utilization = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.ThermalUtilization, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.PerUnit, null)),
            });
            // The thermal load point row (red cross symbol) and the peak load point row (black
            // point) are both added whenever dimensioning data exists. If DimensioningResults or a
            // point is missing, null values are passed into the formatter. In each point, Y is the
            // force and X is the velocity.
            motorOperationPointsData.Rows.Add(new MotorOverviewOperationPointsRow()
            {
                LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() =>
                    FormatHelper.RenderToByteArray(() => XamlImageHelper.GetImageObject("Desktop.Common.UI\\Controls.CurveSymbolBlackPoint4Print.xaml"))),
                Torque = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.PeakLoadPoint?.Y, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LinearForce, null)),
                Speed = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.PeakLoadPoint?.X, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Velocity, null)),
                Utilization = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.DimensioningResults?.UtilizationAtPeakLoadPoint, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.PerUnit, null)),
            });
 
            // The third row, with the electrical braking symbol, appears only when a braking load
            // point exists. So the table has either two or three rows.
            if (dimensioningData.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint is not null)
            {
                motorOperationPointsData.Rows.Add(new MotorOverviewOperationPointsRow
                {
                    LegendSymbol = Dispatcher.CurrentDispatcher.Invoke(() =>
                    FormatHelper.RenderToByteArray(() => XamlImageHelper.GetImageObject("Desktop.Common.UI\\Controls.CurveSymbolElectricalBrake4Print.xaml"))),
                    Torque = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.LinearForce, null)),
                    Speed = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Velocity, null)),
                    Utilization = FormatHelper.FormatValueUnit(new NumericOutputValue(dimensioningData.ElectricalBrakingChecksResult?.MotorMaxElectricalForceUtilization, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.PerUnit, null))
                });
            }
            // Every legend image is rendered synchronously through the dispatcher. This happens in
            // the same way as for the characteristic curve.
            return motorOperationPointsData;

        }

        /// <summary>
        /// Returns null only when the axis has no motor. Otherwise the input factory decides the
        /// content of the request for the selected linear base type.
        /// </summary>
        private GetLinearMotorDetailsInput? CreateGetLinearMotorDetailsServiceInputData()
        {
            var motor = Axis.GetMotor();
            if (motor == null)
                return null;
            // The base type id of the selected linear motor identifies which motor the details
            // request describes.
            var baseTypeId = motor.GetSelectedLinearBaseTypeDataId();
            // The load to be dimensioned is taken from the axis load adapter and passed to the
            // factory alongside the axis itself.
            var load4Dimensioning = Axis.GetLoadAdapter().Load4Dimensioning;
            // Both flags are fixed to true for printing. The factory receives them as its
            // loadHandlingMode and listMotors arguments.
            var loadHandlingMode = true;
            var listMotors = true;
            // The converter data provider and axis data factories come from the auxiliary factory.
            // The configuration and load providers are the injected factories. No default-factors
            // service is supplied.
            var serviceInputFactory =
                new Desktop.Motor.UI.Backend.LinearMotor.LinearMotorServiceInputFactory.LinearMotorDetailsInputFactory(
                    Axis,
                    load4Dimensioning,
                    loadHandlingMode,
                    listMotors,
                    AuxiliaryInterfacesFactory.ConverterDataProviderFactory,
                    ConfigurationResultsProviderFactory,
                    LoadDataProviderForLinearMotorsFactory,
                    AuxiliaryInterfacesFactory.AxisDataForMotorFactory,
                    (IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult>)null);
            // Whatever the factory returns here is sent unchanged to the details service by
            // GetLinearMotorDetailsResult, and a null return skips that call.
            return serviceInputFactory.CreateGetLinearMotorDetailsInput(baseTypeId);
        }
        #endregion

    }
}
