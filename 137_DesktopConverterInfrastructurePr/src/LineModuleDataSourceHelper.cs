/*
 * Supplies line module printing with axis validation results and a product image.
 * GetAxisValidationResult first builds the validation input. A non-Combi line module gets an empty
 * placeholder input. A Combi module gets its base order number, the shared line module data and
 * one motor module input per assigned axis, keyed by slot. The input then goes to the synchronous
 * axis validation service, and any failure along the way is logged and turned into a null result.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.UI.Backend.Helpers;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisValidation;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    /// <summary>
    /// Stateless apart from the injected services; the project and line module are passed in on
    /// each call.
    /// </summary>
    public class LineModuleDataSourceHelper : ILineModuleDataSourceHelper
    {
        private readonly ISS_GetAxisValidationForPrint _getAxisValidationForPrintService;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IMotorModuleInputFactory _motorModuleInputFactory;
        private readonly ISizerLogging _sizerLogging;
        private readonly ISS_GetImageId _getImageService;
        private readonly IFormatHelper _formatHelper;
        private const string LogMessage = "Exception occured during getting axisvalidation results";

        public LineModuleDataSourceHelper(ISS_GetAxisValidationForPrint getAxisValidationForPrintService, ILineModuleDataFactory lineModuleDataFactory, IMotorModuleInputFactory motorModuleInputFactory, ISizerLogging sizerLogging, ISS_GetImageId getImageService, IFormatHelper formatHelper)
        {
            _getAxisValidationForPrintService = getAxisValidationForPrintService;
            _lineModuleDataFactory = lineModuleDataFactory;
            _motorModuleInputFactory = motorModuleInputFactory;
            _sizerLogging = sizerLogging;
            _getImageService = getImageService;
            _formatHelper = formatHelper;
        }

        /// <summary>
        /// The try block covers both input building and the service call, so an exception from
        /// either is logged with the exception attached and yields null; callers cannot tell a
        /// failure apart from a null returned by the service.
        /// </summary>
        public AxisValidationResult GetAxisValidationResult(IReadOnlyProject project, IReadOnlyLineModule lineModule)
        {
            try
            {
                var axisValidationInput = GetAxisValidationInput(project, lineModule);
                return _getAxisValidationForPrintService.RequestSync(axisValidationInput);
            }
            catch (Exception ex)
            {
                _sizerLogging.GetLogger("LineModuleDataSourceHelper").Error(ex, LogMessage);
                return null;
            }
        }

        /// <summary>
        /// Resolves the image id through ArticleImageProvider, then renders that image to a byte
        /// array through the format helper.
        /// </summary>
        public byte[] GetProductImageForLineModule(IReadOnlyProduct product)
        {
            var imageId = ArticleImageProvider.GetArticleImageIdForLineModule(product, _getImageService);
            return _formatHelper.RenderToByteArray(() => _formatHelper.GetImage(imageId), 96d);
        }

        /// <summary>
        /// Callers outside GetAxisValidationResult would not get its exception handling, so this
        /// stays private.
        /// </summary>
        private AxisValidationInput GetAxisValidationInput(IReadOnlyProject project, IReadOnlyLineModule lineModule)
        {
            // Any construction type other than Combi gets an input with an empty order number and
            // null data and axes, and no axis is visited.
            if (lineModule.GetTypeOfConstruction() != Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction.Combi)
            {
                return new AxisValidationInput(string.Empty, null, null);
            }

            string baseOrderNumber = lineModule.GetSelectedBaseTypeOrderNumber();
            var lineModuleData = _lineModuleDataFactory.GetLineModuleData();

            var motorModuleInputDict = new System.Collections.Generic.Dictionary<Shared.Converter.DomainModel.LineModule.Combi.CombiSlotId, MotorModuleCalculationsInput>();
            var assignedAxes = lineModule.GetAssignedAxes();

            foreach (var item in assignedAxes)
            {
                // If GetAxis returns null, the next line throws, and the catch in
                // GetAxisValidationResult turns that into a null result.
                var axis = project.GetAxis(item.Key);
                var motorModule = axis.GetMotorModule();
                // Prefers the selected base type of the axis's motor module; when the axis has no
                // motor module, it falls back to the axis's Combi motor module order number.
                string motorModuleOrderNumber = motorModule?.GetSelectedBaseTypeOrderNumber() ?? axis.GetCombiMotorModuleOrderNumber();
                var motorModuleInput = _motorModuleInputFactory.CreateMotorModuleCalculationsInput(item.Key, motorModuleOrderNumber, true);
                // The key pairs the assignment value with the axis id; Add throws on a duplicate
                // key, which the caller's catch turns into a null result.
                motorModuleInputDict.Add(new Shared.Converter.DomainModel.LineModule.Combi.CombiSlotId(item.Value, item.Key), motorModuleInput);
            }

            return new AxisValidationInput(baseOrderNumber, lineModuleData, motorModuleInputDict);
        }
    }
}
