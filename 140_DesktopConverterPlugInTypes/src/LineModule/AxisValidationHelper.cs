// Turns a line module's combi axis validation result into the status it persists (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;
using Desktop.Converter.PlugIn.Types.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Plugin.UI;
using Newtonsoft.Json;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.SerializationHelper;
using ISizerNameService = Desktop.Common.PlugIn.Types.ISizerNameService;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule;
using Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using Shared.Common.Infrastructure.PropertyNames;
using Shared.Common.Infrastructure.PropertyNames.Converter;
using Siemens.Sizer.Significance;
using LogicalConnectionGuids = Shared.Common.Infrastructure.Commons.LogicalConnectionGuids;
using LogicalConnectionWrapper = Shared.Common.PlugIn.LogicalConnectionWrapper;
using LineModuleKind = Shared.Common.DomainModel.Commons.Enums.LineModule;

namespace Desktop.Converter.PlugIn.Types.LineModule;

/// <summary>
/// One status item per axis slot, with the fallbacks of AxisValidationResult.GetValidationResults:
/// a missing combi check counts as Ok, missing base type data gives no dimensioning status.
/// </summary>
internal static class AxisValidationHelper
{
    public static AxisValidationStatus GetAxisValidationStatus(AxisValidationResult result)
    {
        if (result?.Axes is null)
        {
            return new AxisValidationStatus();
        }

        return new AxisValidationStatus(result.Axes.Select(x => new AxisValidationStatusItem
        {
            SlotType = x.Key.Type,
            AxisId = x.Key.AxisId,
            RatedCurrentLimitValidation = x.Value?.DimensioningStatusRatedCurrentForCombi?.ValidationResult ?? ValidationResult.Ok,
            TypeOfConstructionValidation = x.Value?.DimensioningStatusTypeOfConstruction?.ValidationResult ?? ValidationResult.Ok,
            MotorConverterCombinationValidation = x.Value?.DimensioningStatusMotorConverterCombination?.ValidationResult ?? ValidationResult.Ok,
            MotorModuleDimensioningStatus = x.Value?.BaseTypeData?.DimensioningStatus,
        }).ToList());
    }
}
