/*
 * Reports which converter order numbers are selected for an axis and whether any are. Single-axis
 * drives and unknown axes get a plain SelectedConverterInfo. Multi-axis drives get a
 * SelectedMotorModuleInfo, which also carries the motor-module database adapter and a control-unit
 * generation. The public method picks the path by drive type and passes a fresh empty list for the
 * chosen helper to fill.
 */
using System.Collections.Generic;
using System.Linq;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Project.Infrastructure.Adapter.Interfaces;

using SelectedConverterInfo = Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation.SelectedConverterInfo;
using SelectedMotorModuleInfo = Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation.SelectedMotorModuleInfo;

namespace Desktop.Converter.Infrastructure.Factories.Common;

public class SelectedConverterInfoFactory : ISelectedConverterInfoFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules;

    public SelectedConverterInfoFactory(IReadOnlyProject project, IDBAdapterForMotorModules dbAdapterForMotorModules)
    {
        _project = project;
        _dbAdapterForMotorModules = dbAdapterForMotorModules;
    }

    public ISelectedConverterInfo GetSelectedConverterInfo(string axisId)
    {
        var axis = _project.GetAxis(axisId);
        if (axis == null)
        {
            return new SelectedConverterInfo(false, new List<string>());
        }

        var axisDriveType = axis.GetPortfolioSettings().GetAxisDriveType();
        var converterProducts = new List<string>();
        // Single-axis drives read the frequency converter; every other drive type goes to the
        // multi-axis helper.
        if (axisDriveType.IsSingleAxis())
        {
            return GetSelectedConverterInfoForSingleAxis(axis, converterProducts);
        }

        return GetSelectedConverterInfoForMultiAxis(axis, converterProducts);
    }

    private static ISelectedConverterInfo GetSelectedConverterInfoForSingleAxis(IReadOnlyAxis axis,
        List<string> converterProducts)
    {
        var freqConv = axis.GetFrequencyConverter();
        if (freqConv == null)
        {
            return new SelectedConverterInfo(false, new List<string>());
        }

        // Each article's order number is added in the order the articles are returned, so the flag
        // is true exactly when the converter has at least one article.
        foreach (var article in freqConv.GetArticles().ToList())
        {
            converterProducts.Add(article.OrderNumber);
        }

        return new SelectedConverterInfo(converterProducts.Count>0, converterProducts);
    }

    private ISelectedConverterInfo GetSelectedConverterInfoForMultiAxis(IReadOnlyAxis axis,
        List<string> converterProducts)
    {
        // An internal motor module is reported as selected with only the combi motor module order
        // number, without reading a motor module from the axis.
        if (axis.IsMotorModuleInternal())
        {
            return new SelectedMotorModuleInfo(true,
                [axis.GetCombiMotorModuleOrderNumber()], _dbAdapterForMotorModules, axis.GetCuGeneration());
        }

        var mm = axis.GetMotorModule();
        var orderNumbers = mm?.GetOrderNumbersForConfiguration();
        // With no motor module or no order numbers the result is not selected, holds no order
        // numbers and uses Gen2 as the control-unit generation instead of the axis value.
        if (mm == null || orderNumbers == null)
        {
            return new SelectedMotorModuleInfo(false,
                new List<string>(), _dbAdapterForMotorModules, ControlUnitGeneration.Gen2);
        }

        // The primary order number is always added first, so Count is at least 1 and the flag
        // below is true; a primary plus two secondary articles gives three entries.
        converterProducts.Add(orderNumbers.PrimaryOrderNumber);
        foreach (var article in orderNumbers.SecondaryOrderNumbers)
        {
            converterProducts.Add(article.OrderNumber);
        }

        return new SelectedMotorModuleInfo(converterProducts.Count > 0,
            converterProducts, _dbAdapterForMotorModules,axis.GetCuGeneration());
    }
}
