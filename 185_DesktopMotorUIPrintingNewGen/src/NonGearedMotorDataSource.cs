/*
 * Supplies the printable motor overview for an axis whose motor is neither geared, linear, alien
 * nor part of a drive system. While it is constructed, it requests the motor details synchronously
 * and caches the result. The overview, inertia and properties methods then all read from that
 * cached result and format it through the static MotorDataSourceBase helpers. The converter and
 * gear queries return null and IsGearedMotor is false, which marks the source as having neither.
 * The characteristic curve is rendered to a byte array through the current thread's dispatcher.
 */
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.UnitHandling.Interfaces;
using System.Windows.Threading;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Motor.DomainServices.Interfaces;

namespace Desktop.Motor.UI.PrintingNewGen
{
    public class NonGearedMotorDataSource : MotorDataSourceBase, IMotorDataSource
    {
        #region ctor

        /// <summary>
        /// Every property is assigned before the details request at the end, because that request
        /// reads Axis, the two provider factories and the auxiliary factory through
        /// CreateGetMotorDetailsServiceInputData.
        /// </summary>
        public NonGearedMotorDataSource(IReadOnlyAxis axis,
            ISS_GetImageId getImageId,
            IFormatHelper formatHelper,
            IMotorCurveCreator curveCreator,
            IUnitConverter unitConverter,
            IDownloadableDatasheet downloadableDatasheet,
            IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails,
            IDBAdapterForMotors dbAdapterForMotors,
            IMotorDataForMotorPrint motorDataForMotorPrint,
            IConfigurationResultsProviderFactory configurationResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderForRotaryMotorsFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(downloadableDatasheet)
        {
            Axis = axis;
            GetImageId = getImageId;
            FormatHelper = formatHelper;
            CurveCreator = curveCreator;
            UnitConverter = unitConverter;
            GetMotorDetails = getMotorDetails;
            DbAdapterForMotors = dbAdapterForMotors;
            MotorDataForMotorPrint = motorDataForMotorPrint;
            ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
            LoadDataProviderForRotaryMotorsFactory = loadDataProviderForRotaryMotorsFactory;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
           // The details are fetched once here; the cached value is null when the axis has no
           // motor or the service returns null.
           MotorDetailsResult = GetMotorDetailsResult();
        }

        #endregion

        #region interface impl and overrides

        public IReadOnlyAxis Axis { get; }
        public ISS_GetImageId GetImageId { get; }
        public IFormatHelper FormatHelper { get; }
        public IMotorCurveCreator CurveCreator { get; }
        public IUnitConverter UnitConverter { get; }
        public IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> GetMotorDetails { get; }
        public IDBAdapterForMotors DbAdapterForMotors { get; }
        public IMotorDataForMotorPrint MotorDataForMotorPrint { get; }
        public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }
        public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderForRotaryMotorsFactory { get; }
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }
        /// <summary>
        /// This is the single cached service result that all overview methods share, and it is not
        /// refreshed after construction.
        /// </summary>
        private GetMotorDetailsResult MotorDetailsResult { get; }

        public (string name, string euArticle, string ulArticle, string cccArticle, string euTechnicalData, int order) GetMotorDataForCommonOverview()
        {
            // The null-conditional reads mean a null cached result passes null voltage and series
            // id values instead of throwing.
            return MotorDataSourceBase.GetMotorDataForCommonOverview(Axis, MotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage, MotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId, FormatHelper, DbAdapterForMotors);
        }

        /// <summary>
        /// Returns null when the axis has no motor, when no details were cached, or when the motor
        /// has no primary order number.
        /// </summary>
        public MotorOverviewData GetMotorDataForOverview()
        {
            var motor = Axis.GetMotor();
            if (motor == null) return null;
            if (MotorDetailsResult == null) return null;

            var catalogData = MotorDataSourceBase.GetMotorData(Axis, 
                MotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage, 
                MotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId , 
                FormatHelper,
                DbAdapterForMotors);

            // AddHyphens runs on the primary order number of the motor configuration. An empty or
            // missing result ends the overview at the next check.
            var motorOrderNumber = ArticleWithQuantity.AddHyphens(motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber);
            if (string.IsNullOrEmpty(motorOrderNumber)) return null;

            var headerText = MotorDataSourceBase.FormatMotorHeaderText(motorOrderNumber, Axis, FormatHelper);

            // The characteristic curve, operation points and operational data come from the same
            // cached result as the catalog rows.
            var (MotorCharacteristicCurve, operationPointsData, operationalData) = GetPropertiesDataForOverview();

            return new MotorOverviewData
            {
                HeaderText = headerText,

                CatalogData = new PrintableTable<MotorOverviewDataRow>
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_MotorDriveData"),
                    Rows = catalogData,
                },

                ProductImage = MotorDataSourceBase.GetProductImageForMotor(Axis, FormatHelper, GetImageId),
                MotorPropertiesHeaderText = FormatHelper.GetTranslatedText("ID_PrintingNewGen_Overview_MotorProperties"),
                MotorOutputHeaderText = FormatHelper.GetTranslatedText("ID_Print_MotionProfileMotorOutput_CurveHeader"),
                CharacteristicCurve = MotorCharacteristicCurve,
                OperationPointsData = operationPointsData,
                OperationalData = operationalData,
                DatasheetLink = GetDatasheetLink(Axis, FormatHelper),
            };
        }

        /// <summary>
        /// Returns three nulls when there is no motor or no cached details; otherwise the inertia
        /// values come from the complete dimensioning data.
        /// </summary>
        public (double? motorModuleInertia, double? totalInertiaWithMotor, double? totalInertiaWithoutMotor) GetMotorInertiaForOverview()
        {
            var motor = Axis.GetMotor();
            if (motor == null) return (null, null, null);
            if (MotorDetailsResult==null) return (null, null, null);

           return MotorDataSourceBase.GetMotorInertia(MotorDetailsResult.CompleteDimensioningData);
        }

        /// <summary>
        /// This motor kind has no drive-system converter, so callers get null.
        /// </summary>
        public ConverterOverviewData GetDriveSystemConverterDataForOverview()
        {
            return null;
        }

        /// <summary>
        /// This motor kind has no gearbox data, so callers get null.
        /// </summary>
        public TransmissionRow GetGearDataForOverview()
        {
            return null;
        }

        /// <summary>
        /// This property delegates to the base-class HasMotor check for the axis.
        /// </summary>
        public bool HasMotor => HasMotor(Axis);

        public bool IsGearedMotor => false;
     
        #endregion

        #region public methods

        /// <summary>
        /// Each call builds fresh input and sends a new blocking request, unlike the constructor,
        /// which stores one result.
        /// </summary>
        public GetMotorDetailsResult GetMotorDetailsResult()
        {
            if (Axis.GetMotor() == null) return null;

            // The input is null only if the motor disappeared between the check above and this
            // call.
            var input = CreateGetMotorDetailsServiceInputData();

            // RequestSync blocks until the service answers, which also blocks the constructor that
            // calls this method.
            var result = GetMotorDetails.RequestSync(input);

            return result;
        }

        public (byte[] MotorCharacteristicCurve, PrintableTableGeneric<MotorOverviewOperationPointsRow,
                    MotorOperationPointsTableHeader>, TableData) GetPropertiesDataForOverview()
        {
            // The cached result is passed to the curve creator even when it is null; the two table
            // helpers receive null-conditional values instead.
            var motorCharacteristysCurve = CreateMotorCharacteristicCurve(MotorDetailsResult);
            var operationPointsData = MotorDataSourceBase.GetOperationPointsData(MotorDetailsResult?.CompleteDimensioningData, FormatHelper);
            var operationalData = MotorDataSourceBase.GetOperationalData(MotorDetailsResult?.CompleteDimensioningData, MotorDetailsResult?.MotorVoltageData?.MotorTerminalVoltage, MotorDetailsResult?.MotorVoltageData?.DcLinkVoltage, MotorDetailsResult?.MotorVoltageData?.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId, FormatHelper, MotorDataForMotorPrint, UnitConverter);
            
            return (motorCharacteristysCurve, operationPointsData, operationalData);
        }

        #endregion

        #region private methods
 

        /// <summary>
        /// Create MotorCharacteristicCurve image
        /// </summary>
        private byte[] CreateMotorCharacteristicCurve(GetMotorDetailsResult motorDetailsResult)
        {
            // Dispatcher.CurrentDispatcher belongs to the calling thread, so Invoke runs the
            // rendering synchronously on that same thread.
            var byteResult = Dispatcher.CurrentDispatcher.Invoke(() =>
                FormatHelper.RenderToByteArray(() => CurveCreator.CreateMotorChart(motorDetailsResult), 96));
           
            return byteResult;
        }
        /// <summary>
        /// Create input for SS_GetMotorDetails
        /// </summary>
        public GetMotorDetailsInput CreateGetMotorDetailsServiceInputData()
        {
            var motor = Axis.GetMotor();
            if (motor == null) return null;

            // A new ServiceInputFactory is built per call and bound to this axis and its current
            // motor, together with the rotary load-data and configuration factories.
            var serviceInputFactory = new ServiceInputFactory(Axis,
                 motor,
                 true,true,
                 ConfigurationResultsProviderFactory,
                 LoadDataProviderForRotaryMotorsFactory,
                 AuxiliaryInterfacesFactory);

            return serviceInputFactory.CreateGetMotorDetailsInput();
        }

        #endregion
    }
}
