/*
 * Builds read models of a project's DC links for three consumers: line-module data, control-unit
 * info and a DQ provider that describes the arrangement. Most paths look a DC link up by id in the
 * injected project. The dimensioning spec provider comes from the injected factory and is
 * requested again on each call. Lookups by id return null for a null or empty id, or for an
 * unknown link, before any dimensioning data is requested. The DQ arrangement is read through
 * GetArrangementRows, so odd rows arrive reversed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.DCLink.Infrastructure.Factories.Extensions;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ControlElectronics;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.IDcLinkDomainServicesImplementation;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Factories;

public class DCLinkDataFactory : IDCLinkForLineModuleFactory, IDCLinkForCuDataFactory, IDcLinkProviderForDQFactory
{
    /// <summary>
    /// The project is the only source of DC link, axis and line module data read here; nothing is
    /// cached between calls.
    /// </summary>
    private readonly IProject _project;

    /// <summary>
    /// Produces the dimensioning spec provider for a DC link id. Callers here cast its result to
    /// IDcLinkDimSpecProviderForLineModule, so a provider lacking that interface makes the cast
    /// throw InvalidCastException.
    /// </summary>
    private readonly IDimSpecProviderFactory _dimSpecProviderFactory;

    public DCLinkDataFactory(IProject project, IDimSpecProviderFactory dimSpecProviderFactory)
    {
        _project = project;
        _dimSpecProviderFactory = dimSpecProviderFactory;
    }

    /// <inheritdoc />
    public IDclinkDataForLineModule GetDclinkDataForLineModule(string dcLinkId)
    {
        // Returns null when the id is null or empty or no DC link matches, because GetDcLinkData
        // does.
        return GetDcLinkData(dcLinkId);
    }

    public DcLinkDataInput GetDcLinkDataInput(string dcLinkId)
    {
        return GetDcLinkData(dcLinkId)!.ToDcLinkDataInput();
    }

    public IDcLinkDimSpecProviderForLineModule GetDimSpecProvider(string dcLinkId)
    {
        return (IDcLinkDimSpecProviderForLineModule)_dimSpecProviderFactory.Create(dcLinkId);
    }

    /// <summary>
    /// Gathers every value DCLinkData needs from the DC link. The two guards make null the result
    /// for a null or empty id and for an id the project doesn't know, so callers must handle null.
    /// </summary>
    private DCLinkData? GetDcLinkData(string dcLinkId)
    {
        if (string.IsNullOrEmpty(dcLinkId))
        {
            return null;
        }

        IDCLink? dcLink = _project.GetDCLinkById(dcLinkId);

        if (dcLink == null)
        {
            return null;
        }

        // ToArray evaluates the assigned axes once, so later enumeration of this list doesn't
        // query the DC link again.
        IEnumerable<string> assignedAxes = dcLink.GetAssignedAxes().ToArray();
        CalculatedPowerValues calculatedPowerValues = dcLink.GetDcLinkPowerSuitabilityValues();
        CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues = dcLink.GetCalculatedTotalCapacitanceValues();
        Dictionary<string, double> deviceCapacitancesByAxis = dcLink.GetDeviceCapacitancesByAxis();
        ValidationResult validationResult = dcLink.GetValidationResultForDcLinkPowerSuitability();
        TypeOfConstruction[] typeOfConstructions = dcLink.GetAssignedAxesConstructions().ToArray();
        // Hyphens are removed from each capacitor module's Mlfb; Select is deferred, so this runs
        // when the sequence is enumerated, not here.
        IEnumerable<string> capacitorModulesMlfb = dcLink.GetCapacitorModules().Select(x => ArticleWithQuantity.RemoveHyphens(x.Mlfb));

        // The provider is requested only after the existence check, so an unknown id returns null
        // rather than reaching the factory.
        return new DCLinkData((IDcLinkDimSpecProviderForLineModule)_dimSpecProviderFactory.Create(dcLinkId), assignedAxes, calculatedPowerValues, calculatedTotalCapacitanceValues, deviceCapacitancesByAxis, validationResult, typeOfConstructions, capacitorModulesMlfb);
    }

    /// <summary>
    /// Returns only identification data (id, name, project path), with the same null results as
    /// GetDcLinkData for a null or empty id or an unknown link.
    /// </summary>
    public DCLinkInfoForCu? GetDCLinkInfoForCU(string dcLinkId)
    {
        if (string.IsNullOrEmpty(dcLinkId))
        {
            return null;
        }

        IReadOnlyDCLink? dcLink = _project.GetDCLinkById(dcLinkId);

        if (dcLink == null)
        {
            return null;
        }

        return new DCLinkInfoForCu
        {
            Id = dcLink.Id,
            Name = dcLink.Name,
            ProjectPath = dcLink.GetProjectPath(),
        };
    }

    /// <summary>
    /// Builds one entry per line module of the DC link, merging the project's line module with data
    /// from lineModuleDataFactory keyed by line module id.
    /// </summary>
    public LineModuleInfoForCU[] GetLineModuleInfoForCU(string dcLinkId, ILineModuleDataFactory lineModuleDataFactory)
    {
        IDCLink? dcLink = _project.GetDCLinkById(dcLinkId);
        // A null factory yields an empty dictionary, which makes the indexer below throw
        // KeyNotFoundException for any line module that passes the filter.
        Dictionary<string, ILineModuleDataForDcLink> lineModuleDic =
            lineModuleDataFactory?.GetLineModuleDataConnectedToDcLink(dcLinkId) ??
            new Dictionary<string, ILineModuleDataForDcLink>();

        // Created once and shared by all entries, so every line module reports the DC link's
        // supply system.
        IDcLinkDimSpecProvider dimSpecProvider = _dimSpecProviderFactory.Create(dcLinkId);

        // Line modules without a selected base type order number are dropped, which is what lets
        // OrderNumber use the null-forgiving operator below.
        return dcLink.GetLineModules()
            .Where(lm => lm.GetSelectedBaseTypeOrderNumber() != null)
            .Select(lm =>
            {
                // Each remaining line module id must be a key of lineModuleDic; a missing key
                // throws KeyNotFoundException.
                ILineModuleDataForDcLink lineModule = lineModuleDic[lm.Id];

                return new LineModuleInfoForCU
                {
                    Id = lm.Id,
                    Name = lm.Name,
                    Type = lineModule.LineModuleType,
                    IsDriveCliqCompatible = lineModule.IsDriveCliqCompatible,
                    TypeOfConstruction = lineModule.TypeOfConstruction,
                    StandardSupplySystem = dimSpecProvider.SupplySystem,
                    FrameSize = lineModule.FrameSize,
                    ControlUnitId = lm.GetAssignedControlUnitId(),
                    NumberOfParallelConnections = lm.GetNumberOfParallelConnections(),
                    CuSeparation = lineModule.CuSeparation,
                    IsCuSupportsSinumerik = lineModule.IsCuSupportsSinumerik,
                    IsCuSyncNecessary = lineModule.IsCuSyncNecessary,
                    OrderNumber = lm.GetSelectedBaseTypeOrderNumber()!,
                };
            })
            .ToArray();
    }

    /// <summary>
    /// Builds one DcLinkForDQ per DC link in the project; the inner ToArray runs each arrangement
    /// iterator now, so the provider gets finished arrays.
    /// </summary>
    public IDcLinkProviderForDQ CreateDcLinkProviderForDQ()
    {
        return new DcLinkProviderForDQ(_project.GetDCLinksInProject().Select(
            dcLink =>
            {
                return new DcLinkForDQ
                {
                    Id = dcLink.Id,
                    Arrangement = GetArrangementForDQ(dcLink.Id).ToArray(),
                };
            }).ToArray());
    }

    /// <summary>
    /// Iterator yielding one item per arrangement cell, rows top to bottom and columns left to
    /// right, after GetArrangementRows has reversed every odd row. It is deferred, so nothing is
    /// read until enumeration.
    /// </summary>
    private IEnumerable<DcLinkItemForDQ> GetArrangementForDQ(string dcLinkId)
    {
        IDCLink? dcLink = _project.GetDCLinkById(dcLinkId);
        IReadOnlyList<IReadOnlyList<ArrangementItem>> arrangementRows = dcLink.GetArrangementRows();

        for (int row = 0; row < arrangementRows.Count; row++)
        {
            for (int col = 0; col < arrangementRows[row].Count; col++)
            {
                ArrangementItem item = arrangementRows[row][col];

                // A motor module whose axis's motor module reports IsMaster() false is reported
                // under its ConnectedId instead. If the axis or motor module is missing, the
                // null-propagated comparison is false and item.Id is kept.
                bool isMasterMotorModule = item.TypeInfo.MainType == ArrangementItemType.MotorModule &&
                                           _project.GetAxis(item.Id)?.GetMotorModule()?.IsMaster() == false;

                // Indices are positions in the reversed layout: arrangement [[A,B,C],[D,E]]
                // becomes [[A,B,C],[E,D]], so E gets RowIndex 1, ColIndex 0. Width is null when
                // the item has no Dimensions.
                yield return new DcLinkItemForDQ
                {
                    Id = isMasterMotorModule ? item.ConnectedId! : item.Id,
                    RowIndex = row,
                    ColIndex = col,
                    Width = item.Dimensions?.Width,
                };
            }
        }
    }
}
