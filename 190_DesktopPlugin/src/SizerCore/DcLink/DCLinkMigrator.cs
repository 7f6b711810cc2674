/*
 * Migrates DC link data by copying cooling method and type of construction from product databases
 * into the project graph. For each DC link group whose DCLinkType enum is stored, each axis
 * connection's target group is inspected. Single-axis types look up a frequency converter by its
 * base-type order number and product family. Other types look up a motor module by the first three
 * dash-separated parts of its order number. Type of construction is written on each connection,
 * and cooling method is written on the DC link itself, using only the first connection. A lookup
 * that finds nothing leaves the existing value as it was.
 */
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;

namespace Desktop.Plugin.SizerCore.DcLink;

internal sealed class DCLinkMigrator
{
    /// <summary>
    /// Holds the DC link groups and the device groups that their connections point to.
    /// </summary>
    private readonly IGraph _graph;

    private readonly IDBAdapterForFreqConv _converterDb;
    private readonly IDBAdapterForMotorModules _motorModuleDb;

    public DCLinkMigrator(IGraph graph,
        IDBAdapterForFreqConv iDBAdapterForFreqConv,
        IDBAdapterForMotorModules motorModuleDb)
    {
        _graph = graph;
        _converterDb = iDBAdapterForFreqConv;
        _motorModuleDb = motorModuleDb;
    }

    internal void MigrateTypeOfConstructionAndCooling()
    {
        var first = true;

        foreach (var dclink in _graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()))
        {
            LogicalConnectionWrapper connectionWrapper = new(dclink, LogicalConnectionGuids.DcLinkAxisConnection);

            var dcLinkType = dclink.RestoreEnum<AxisDriveType>("DCLinkType");
            // Reset for each DC link, so every link takes its cooling method from its own first
            // connection.
            first = true;
            
            // DC links with no stored DCLinkType are skipped entirely.
            if (dcLinkType != null)
            {

                foreach (var connection in connectionWrapper.GetConnections())
                {
                    // IsSingleAxis selects the frequency converter database; any other drive type
                    // uses the motor module database.
                    if (dcLinkType.Value.IsSingleAxis())
                    {
                        var typeAndConstruction = GetTypeAndConstructionSingle(connection);

                        if (typeAndConstruction.Item2 != null)
                        {
                            connection.StoreEnum("DCLinkTypeOfConstruction",
                                typeAndConstruction.Item2.Value);
                        }

                        // first is cleared even when the cooling method is null, so later
                        // connections never supply it. With connections A and B where A's lookup
                        // fails, B's cooling method is not written.
                        if (first)
                        {
                            if (typeAndConstruction.Item1 != null)
                            {
                                dclink.StoreEnum("DCLinkCoolingMethod",
                                    typeAndConstruction.Item1.Value);
                            }

                            first = false;
                        }
                        
                    }

                    else
                    {
                        var typeAndConstruction = GetTypeAndConstructionMulti(connection);
                        if (typeAndConstruction.Item2 != null)
                        {
                            connection.StoreEnum("DCLinkTypeOfConstruction",
                            typeAndConstruction.Item2.Value);

                        }

                        if (first)
                        {
                            if (typeAndConstruction.Item1 != null)
                            {
                                dclink.StoreEnum("DCLinkCoolingMethod",
                                    typeAndConstruction.Item1.Value);
                            }

                            first = false;
                        }
                        
                    }                 

                }
            }
        }
    }

    /// <summary>
    /// Reads cooling method and type of construction for the motor module in the connection's
    /// target group.
    /// </summary>
    private (CoolingMethod?, TypeOfConstruction?) GetTypeAndConstructionMulti(
        ILogicalConnection connection)
    {
        string ordNmb = GetOrderNumberForMM(connection.Target);
        // Fewer than three dash-separated parts, including an empty order number (no motor
        // module), yields (null, null). Parts after the third are
        // dropped, e.g. "A-B-C-D" becomes "ABC".
        var mlfbSplited = ordNmb.Split('-');
        if (mlfbSplited.Length < 3)
        {
            return (null, null);
        }
        var orderNumber = mlfbSplited[0] + mlfbSplited[1] + mlfbSplited[2];
        IFreqConvProductId motorModId = new MotorModuleProductId(orderNumber);
        // A null database result gives (null, null) through the null-conditional reads.
        MotorModuleProductData motorModule = _motorModuleDb.GetConverter(motorModId);
        return (motorModule?.GeneralData.CoolingMethod, motorModule?.GeneralData.TypeOfConstruction);
    }

    private (CoolingMethod?, TypeOfConstruction?) GetTypeAndConstructionSingle(
        ILogicalConnection connection)
    {
        // productId is null when the group has no converter device or its order number is empty,
        // and that null is passed to the database lookup.
        IFreqConvProductId productId = GetProductIdForConverter(connection.Target);
        FreqConvProductData converter = _converterDb.GetConverter(productId);
        return (converter?.GeneralData.CoolingMethod, converter?.GeneralData.TypeOfConstruction);
    }

    private FreqConvProductId GetProductIdForConverter(IReadOnlyAccessor axisAccessor)
    {
        // Takes the first device in the target group whose type matches the frequency converter
        // device type; a missing group also gives null.
        var device = _graph.GetExtensibleGroup(axisAccessor.Id)?.GetDevices()
            .FirstOrDefault(d => d.DeviceType.DeviceTypeId ==
                                 FrequencyConverterDeviceType.GetInstance().DeviceTypeId);
        if (device == null)
        {
            return null;
        }

        string ordNmb =
            device.RestoreString("DataId_Basetype");
        if (string.IsNullOrEmpty(ordNmb))
        {
            return null;
        }

        FreqConvProductId converterProductId = new( 
            ordNmb,
            device.RestoreString(
                "ProdFam_Basetype"));
        // Checks the OrderNumber as the product id exposes it and returns null if it is empty.
        return string.IsNullOrEmpty(converterProductId.OrderNumber) ? 
            null : 
            converterProductId;
    }

    /// <summary>
    /// Returns the motor module's base-type order number, or an empty string when the group or
    /// device is missing, which the caller turns into (null, null).
    /// </summary>
    private string GetOrderNumberForMM(IReadOnlyAccessor axisAccessor)
    {
        var device = _graph.GetExtensibleGroup(axisAccessor.Id)?.GetDevices()
            .FirstOrDefault(d => d.DeviceType.DeviceTypeId == MotorModuleDeviceType.GetInstance().DeviceTypeId);
        return device != null
            ? device.RestoreString("OrdNmb_Basetype")
            : string.Empty;
    }
}
