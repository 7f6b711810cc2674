/*
 * Turns arrangement inputs into sequences of ArrangementItem objects for a DC link layout.
 * CreateArrangementItem picks a creator by input.TypeInfo.MainType. Four module types go through a
 * table whose creators also read DataForDcLink, while clearance and splitter use a table that
 * needs only the input. Control supply and capacitor modules are built from the injected
 * providers, and any other type throws. Every creator is an iterator that yields nothing when its
 * source data is missing and builds items through ArrangementItemBuilder. A line module can also
 * yield extra items for the active interface modules and basic line filters found among its config
 * items.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainModel.MotorModule;

using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainServices.Interfaces.Internal;
using Shared.DCLink.DomainModel.DcLink24V;



namespace Shared.DCLink.DomainServices.Arrangement;

public sealed class ArrangementItemFactory : IArrangementItemFactory
{
    private readonly ICsmDataProvider _csmDataProvider;
    private readonly IDBAdapterForDcLink _dBAdapterForDcLink;
    /// <summary>
    /// Creators for main types whose data comes from the DataForDcLink passed to
    /// CreateArrangementItem; CreateArrangementItem checks this table first.
    /// </summary>
    private readonly Dictionary<ArrangementItemType, Func<ArrangementItemInput, DataForDcLink, IEnumerable<ArrangementItem>>> _creators;
    /// <summary>
    /// Creators for accessory types that are built only from the input, with no module data.
    /// </summary>
    private readonly Dictionary<ArrangementItemType, Func<ArrangementItemInput, IEnumerable<ArrangementItem>>> _accessoryCreators;


    /// <summary>
    /// Every splitter gets this fixed width, while its height and depth stay null; clearances take
    /// their height from ClearanceHeight.
    /// </summary>
    public const double SplitterWidth = 0.086;
    public static readonly double? SplitterHeight = null;
    public static readonly double? ClearanceHeight = null;

    /// <summary>
    /// Both dispatch tables are filled once here and hold delegates bound to this instance, so the
    /// injected providers must be in place before any creator runs.
    /// </summary>
    public ArrangementItemFactory(ICsmDataProvider csmDataProvider, IDBAdapterForDcLink dcLinkDbAdapter)
    {
        _csmDataProvider = csmDataProvider;
        _dBAdapterForDcLink = dcLinkDbAdapter;
        _creators = new()
        {
            [ArrangementItemType.FrequencyConverter] = CreateFrequencyConverterItem,
            [ArrangementItemType.MotorModule] = CreateMotorModuleItem,
            [ArrangementItemType.LineModule] = CreateLineModuleItem,
            [ArrangementItemType.BrakingModule] = CreateBrakingModuleItem,
        };
        _accessoryCreators = new()
        {
            [ArrangementItemType.Clearance] = CreateClearanceItem,
            [ArrangementItemType.Splitter] = CreateSplitterItem
        };
    }
    /// <summary>
    /// A null input gives an empty sequence, but input.TypeInfo is read without a check. An unknown
    /// main type throws NotSupportedException at call time. Missing data inside a creator shows up
    /// only as an empty sequence when it is enumerated, because the creators are iterators and run
    /// lazily.
    /// </summary>
    public IEnumerable<ArrangementItem> CreateArrangementItem(ArrangementItemInput input, DataForDcLink dataForDcLink)
    {
        if (input is null)
        {
            return [];
        }

        if (_creators.TryGetValue(input.TypeInfo.MainType, out var creator)) return creator(input, dataForDcLink);
        if (_accessoryCreators.TryGetValue(input.TypeInfo.MainType, out var accessoryCreator)) return accessoryCreator(input);
        if (input.TypeInfo.MainType == ArrangementItemType.ControlSupplyModule) return CreateCsmItem(input);
        if (input.TypeInfo.MainType == ArrangementItemType.CapacitorModule) return CreateCapacitorModuleItem(input);

        throw new NotSupportedException($"Unsupported type: {input.TypeInfo.MainType}");
    }
    /// <summary>
    /// Yields a single control supply item, or nothing when CsmDataProviderInput is null or the
    /// provider returns no data for the order number and installation altitude. The output current
    /// becomes RatedCurrent.
    /// </summary>
    private IEnumerable<ArrangementItem> CreateCsmItem(ArrangementItemInput input)
    {
        if (input.CsmDataProviderInput == null)
        {
            yield break;
        }

        // The provider is called only when the sequence is enumerated, and again on each
        // enumeration.
        var csmData = _csmDataProvider.GetDataForArrangement(
            input.CsmDataProviderInput.OrderNumber, input.CsmDataProviderInput.InstallationAltitude);

        if (csmData == null)
        {
            yield break;
        }

        yield return new ArrangementItemBuilder()
             .WithId(input.Id)
             .WithName(input.Name)
             .WithDimensions(csmData.Dimensions)
             .WithTypeInfo(input.TypeInfo)
             .WithElectricalData(new ArrangementItemElectricalData()
             {
                 DCLinkCurrentCarryingCapacity = csmData.CurrentCarryingCapacityDcLink,
                 CurrentCarryingCapacity24V = csmData.CurrentCarryingCapacity24V,
                 RatedCurrent = csmData.OutputCurrent
             })
             .WithIsMoveable(true)
             .WithIsSelectable(true)
             .WithTerminalAdapterPosition(input.TerminalAdapterPosition)
             .Build();
    }
    /// <summary>
    /// The capacitor data comes from the database adapter and does not depend on the input, so
    /// every capacitor module gets the same dimensions and electrical values. Only the id, name,
    /// type info, creation time and terminal adapter position come from the input.
    /// </summary>
    private IEnumerable<ArrangementItem> CreateCapacitorModuleItem(ArrangementItemInput input)
    {
        var capacitorModuleData = _dBAdapterForDcLink.GetCapacitorModule();
        if (capacitorModuleData is null)
        {
            yield break;
        }

        // Each dimension unwraps a nullable quantity, so a missing width, height or depth becomes
        // a null dimension instead of zero.
        var dimensions = new ProductDimensions(
            capacitorModuleData.Width?.Value,
            capacitorModuleData.Height?.Value,
            capacitorModuleData.Depth?.Value);

        yield return new ArrangementItemBuilder()
            .WithId(input.Id)
            .WithName(input.Name)
            .WithDimensions(dimensions)
            .WithTypeInfo(input.TypeInfo)
            .WithElectricalData(new ArrangementItemElectricalData()
            {
                DCLinkCurrentCarryingCapacity = capacitorModuleData.DcLinkCurrentCarryingCapacity,
                CurrentCarryingCapacity24V = capacitorModuleData.CurrentCarryingCapacity24V,
                CurrentConsumption = capacitorModuleData.CurrentConsumption24V
            })
            .WithIsMoveable(true)
            .WithIsSelectable(true)
            .WithConnectableSide(ConnectableSide.Left)
            .WithCreationTime(input.CreationTime)
            .WithTerminalAdapterPosition(input.TerminalAdapterPosition)
            .Build();
    }

    /// <summary>
    /// Builds one item per config item that IsAim accepts. The data is looked up only through the
    /// first AIM's order number and shared by all of them. For example, two AIM config items give
    /// two items with their own ids but the same description, dimensions and power. No data for
    /// that order number means no items at all.
    /// </summary>
    private static IEnumerable<ArrangementItem> CreateActiveInterfaceModule(ConfigItem[] items, ILineModuleDataForDcLink data)
    {
        ConfigItem[] aims = [.. items.Where(i => i.ConfigItemType.IsAim())];
        if (aims.Length == 0)
        {
            yield break;
        }

        var aimData = data.GetActiveInterfaceModuleData(aims[0].OrderNumber);
        if (aimData == null)
        {
            yield break;
        }

        SeriesType? seriesType = null;
        // The series type is set only when the line module's arrangement data is a
        // LineModuleDataForArrangement and otherwise stays null.
        if (data.GetConverterDataForArrangement() is LineModuleDataForArrangement lineData)
            seriesType = lineData.ProductType.ToSeriesType();

        var typeInfo = new ArrangementItemTypeInfo()
        {
            MainType = ArrangementItemType.ActiveInterfaceModule,
            TypeOfConstruction = data.TypeOfConstruction,
            SeriesType = seriesType,
        };

        var dimensions = new ProductDimensions(
            aimData.Width?.Value,
            aimData.Height?.Value,
            aimData.Depth?.Value);

        var electicalData = new ArrangementItemElectricalData()
        {
            Power = aimData.PRated?.Value
        };

        foreach (var item in aims)
        {
            // AIMs are not movable and can connect on both sides. All of them share the same
            // typeInfo and electicalData instances.
            yield return new ArrangementItemBuilder()
                 .WithId(item.Id)
                 .WithName(aimData.Description)
                 .WithTypeInfo(typeInfo)
                 .WithDimensions(dimensions)
                 .WithElectricalData(electicalData)
                 .WithIsSelectable(true)
                 .WithIsMoveable(false)
                 .WithConnectableSide(ConnectableSide.Both)
                 .Build();
        }
    }

    /// <summary>
    /// Works like CreateActiveInterfaceModule but for BLF config items. The data comes from the
    /// first filter's order number, and every filter gets the fixed name "Basic Line Filter".
    /// </summary>
    private static IEnumerable<ArrangementItem> CreateBasicLineFilter(ConfigItem[] items, ILineModuleDataForDcLink data)
    {
        ConfigItem[] filters = [.. items.Where(i => i.ConfigItemType == ConfigItemType.BLF)];
        if (filters.Length == 0)
        {
            yield break;
        }

        var filterData = data.GetBasicLineFilterData(filters[0].OrderNumber);
        if (filterData == null)
        {
            yield break;
        }

        SeriesType? seriesType = null;
        if (data.GetConverterDataForArrangement() is LineModuleDataForArrangement lineData)
            seriesType = lineData.ProductType.ToSeriesType();

        var typeInfo = new ArrangementItemTypeInfo()
        {
            MainType = ArrangementItemType.BasicLineFilter,
            SeriesType = seriesType,
            TypeOfConstruction = data.TypeOfConstruction,
        };

        var dimensions = new ProductDimensions(
            filterData.Width?.Value,
            filterData.Height?.Value,
            filterData.Depth?.Value);

        var electricalData = new ArrangementItemElectricalData()
        {
            Power = filterData.PRated?.Value
        };

        foreach (var item in filters)
        {
            yield return new ArrangementItemBuilder()
                .WithId(item.Id)
                .WithName("Basic Line Filter")
                .WithTypeInfo(typeInfo)
                .WithDimensions(dimensions)
                .WithElectricalData(electricalData)
                .WithIsSelectable(true)
                .WithIsMoveable(false)
                .WithConnectableSide(ConnectableSide.Both)
                .Build();
        }
    }
        
    /// <summary>
    /// Finds the converter data under input.Id. A null dataForDcLink, a missing id or missing
    /// arrangement data gives an empty sequence. Only rated power is carried over as electrical
    /// data.
    /// </summary>
    private IEnumerable<ArrangementItem> CreateFrequencyConverterItem(ArrangementItemInput input, DataForDcLink dataForDcLink)
    {
        var converterData = dataForDcLink?.ConverterData.GetValueOrDefault(input.Id)?.GetConverterDataForArrangement();
        if (converterData == null)
        {
            yield break;
        }

        // The clone is passed to the builder, so the item does not reuse the input's type info
        // object.
        var typeInfo = input.TypeInfo.Clone();
        var electicalData = new ArrangementItemElectricalData()
        {
            Power = converterData.RatedPower
        };

        // Frequency converters can be moved but not selected, unlike the other module items.
        yield return new ArrangementItemBuilder()
            .WithId(input.Id)
            .WithConnectedId(input.ConnectedId)
            .WithName(input.Name)
            .WithTypeInfo(typeInfo)
            .WithDimensions(converterData.Dimensions)
            .WithElectricalData(electicalData)
            .WithIsSelectable(false)
            .WithIsMoveable(true)
            .WithConnectableSide(ConnectableSide.Left)
            .WithFrameSize(converterData.FrameSize)
            .Build();

    }

    /// <summary>
    /// Converter data stored under input.Id counts only if it implements IMotorModuleDataForDcLink
    /// and its arrangement data is a MotorModuleDataForArrangement. Any other entry yields nothing.
    /// </summary>
    private IEnumerable<ArrangementItem> CreateMotorModuleItem(ArrangementItemInput input, DataForDcLink dataForDcLink)
    {
        var motorModuleData = dataForDcLink?.ConverterData.GetValueOrDefault(input.Id) as IMotorModuleDataForDcLink;
        var converterData = motorModuleData?.GetConverterDataForArrangement() as MotorModuleDataForArrangement;
        if (converterData == null)
        {
            yield break;
        }

        // SubType, SeriesType and TypeOfConstruction are written to the clone, so they come from
        // the module data instead of the input.
        var typeInfo = input.TypeInfo.Clone();
        typeInfo.SubType = motorModuleData?.GetMotorModuleType();
        typeInfo.SeriesType = motorModuleData?.GetSeriesType();
        typeInfo.TypeOfConstruction = converterData.TypeOfConstruction;

        // A double motor module that has a ConnectedId counts its DC link current twice. For
        // example, a DcLinkCurrent of 30 becomes 60. With an empty ConnectedId, or for a single
        // module, it stays 30.
        double multiplier = 1;
        if (motorModuleData?.GetMotorModuleType() == MotorModuleType.Double && !string.IsNullOrEmpty(input.ConnectedId))
        {
            multiplier = 2;
        }

        var electricalData = new ArrangementItemElectricalData()
        {
            ControlElectronics = input.ControlElectronics,
            Power = converterData.RatedPower,
            MaxCurrent = converterData.MaxCurrent,
            RatedCurrent = converterData.RatedCurrent,
            DCLinkCurrent = converterData.DcLinkCurrent * multiplier,
            DCLinkCurrentCarryingCapacity = converterData.DCLinkCurrentCarryingCapacity,
            CurrentConsumption = converterData.CurrentConsumption,
        };

        var x = new ArrangementItemBuilder()
            .WithId(input.Id)
            .WithConnectedId(input.ConnectedId) 
            .WithName(input.Name)
            .WithTypeInfo(typeInfo)
            .WithDimensions(converterData.Dimensions)
            .WithElectricalData(electricalData)
            .WithIsSelectable(true)
            .WithIsMoveable(true)
            .WithCombiSlotType(input.CombiSlotType)
            .WithConnectableSide(ConnectableSide.Left)
            .WithTerminalAdapterPosition(input.TerminalAdapterPosition)
            .Build();

        yield return x;

    }
    /// <summary>
    /// Yields one item per id in LineModuleArticleContainerIds instead of one for input.Id,
    /// followed by any AIM and basic line filter items. Nothing is yielded when the line module
    /// data or its LineModuleDataForArrangement is missing.
    /// </summary>
    private IEnumerable<ArrangementItem> CreateLineModuleItem(ArrangementItemInput input, DataForDcLink dataForDcLink)
    {
        var lineModuleData = dataForDcLink?.LineModuleData?.GetValueOrDefault(input.Id);
        var converterData = lineModuleData?.GetConverterDataForArrangement() as LineModuleDataForArrangement;
        if (converterData == null)
        {
            yield break;
        }

        var typeInfo = input.TypeInfo.Clone();
        typeInfo.SubType = lineModuleData.LineModuleType;
        typeInfo.TypeOfConstruction = converterData.TypeOfConstruction;
        typeInfo.SeriesType = converterData.ProductType.ToSeriesType();

        var electricalData = new ArrangementItemElectricalData()
        {
            ControlElectronics = input.ControlElectronics,
            Power = converterData.RatedPower,
            MaxPower = converterData.MaxPower,
            CurrentConsumption = converterData.CurrentConsumption,
            DCLinkCurrent = converterData.DcLinkRatedCurrent,
            DCLinkCurrentCarryingCapacity = converterData.DCLinkCurrentCarryingCapacity
        };

        // All line module items share the same typeInfo and electricalData instances and differ
        // only in id and terminal adapter position. An empty id list yields no line module items,
        // but the accessories can still follow.
        foreach (var id in input.LineModuleArticleContainerIds)
        {
            // Ids without an entry in TerminalAdapterPositions get a null position instead of the
            // default value TryGetValue writes.
            bool hasPosition =
                input.TerminalAdapterPositions.TryGetValue(id, out var position);

            yield return new ArrangementItemBuilder()
                .WithId(id)
                .WithConnectedId(input.ConnectedId)
                .WithName(input.Name)
                .WithTypeInfo(typeInfo)
                .WithDimensions(converterData.Dimensions)
                .WithElectricalData(electricalData)
                .WithIsSelectable(true)
                .WithIsMoveable(lineModuleData.IsMoveable)
                .WithConnectableSide(lineModuleData.ConnectableSides)
                .WithFrameSize(converterData.FrameSize)
                .WithTerminalAdapterPosition(hasPosition ? position : null)
                .Build();
        }

        // Config items are read with CancellationToken.None once the line module items have been
        // yielded. Without a provider, no AIMs or filters are added.
        var configItems = 
            input.LineModuleConfigItemProvider?.GetConfigItems(CancellationToken.None).ToArray();
        if (configItems != null)
        {
            // AIMs are yielded before basic line filters, and both come after every line module
            // item.
            foreach (var item in CreateActiveInterfaceModule(configItems, lineModuleData))
            {
                yield return item;
            }

            foreach (var item in CreateBasicLineFilter(configItems, lineModuleData))
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// Asks the braking module data for an arrangement based on the base order number and braking
    /// resistor. A null order number is passed as an empty string here and in the builder.
    /// </summary>
    private IEnumerable<ArrangementItem> CreateBrakingModuleItem(ArrangementItemInput input, DataForDcLink dataForDcLink)
    
    {
        var brakingModuleData = dataForDcLink?.BrakingModuleData?.GetBrakingModuleDataForArrangement(
            input.BaseTypeOrderNumber ?? string.Empty, input.BrakingResistor);

        // Braking modules whose type of construction fails IsBooksizeOrCompact are left out, just
        // as if no data had been found.
        if (brakingModuleData == null || !brakingModuleData.TypeOfConstruction.IsBooksizeOrCompact())
        {
            yield break;
        }

        var typeInfo = input.TypeInfo.Clone();
        typeInfo.TypeOfConstruction = brakingModuleData.TypeOfConstruction;

        // The braking resistor comes from the input, while power, resistance and currents come
        // from the looked-up data.
        var electricalData = new ArrangementItemElectricalData()
        {
            ContinuousPower = brakingModuleData.ContinuousPower,
            Resistance = brakingModuleData.Resistance,
            BrakingResistor = input.BrakingResistor,
            DCLinkCurrentCarryingCapacity = brakingModuleData.DCLinkCurrentCarryingCapacity,
            CurrentConsumption = brakingModuleData.CurrentConsumption
        };

        yield return new ArrangementItemBuilder()
            .WithId(input.Id)
            .WithConnectedId(input.ConnectedId)
            .WithName(input.Name)
            .WithTypeInfo(typeInfo)
            .WithDimensions(brakingModuleData.Dimensions)
            .WithElectricalData(electricalData)
            .WithIsSelectable(true)
            .WithIsMoveable(true)
            .WithConnectableSide(ConnectableSide.Left)
            .WithTerminalAdapterPosition(input.TerminalAdapterPosition)
            .WithBrakingModuleOrderNumber(input.BaseTypeOrderNumber ?? string.Empty)
            .Build();
    }
    
    /// <summary>
    /// A clearance needs a SubType on its type info, or nothing is yielded. Its width comes from
    /// input.CustomWidth and its height from ClearanceHeight, depth stays null, and it carries
    /// empty electrical data.
    /// </summary>
    private static IEnumerable<ArrangementItem> CreateClearanceItem(ArrangementItemInput input)
    {
        var typeInfo = input.TypeInfo.Clone();
        if (typeInfo.SubType == null)
        {
            yield break;
        }

        var dimensions = new ProductDimensions(input.CustomWidth, ClearanceHeight, null);

        yield return new ArrangementItemBuilder()
             .WithId(input.Id)
             .WithConnectedId(input.ConnectedId)
             .WithName(input.Name)
             .WithTypeInfo(typeInfo)
             .WithDimensions(dimensions)
             .WithElectricalData(new ArrangementItemElectricalData())
             .WithIsSelectable(true)
             .WithIsMoveable(true)
             .WithConnectableSide(ConnectableSide.Left)
             .Build();
    }

    /// <summary>
    /// The id is a new GUID string created inside the iterator, so each enumeration of the returned
    /// sequence gives a splitter with a different id. Callers that need a stable id should
    /// materialize the result once. The splitter has no name or connected id and cannot be
    /// selected.
    /// </summary>
    public static IEnumerable<ArrangementItem> CreateSplitterItem(ArrangementItemInput input)
    {
        yield return new ArrangementItemBuilder()
            .WithId(Guid.NewGuid().ToString())
            .WithConnectedId(string.Empty)
            .WithName(string.Empty)
            .WithTypeInfo(input.TypeInfo.Clone())
            .WithDimensions(new ProductDimensions(SplitterWidth, SplitterHeight, null))
            .WithElectricalData(new ArrangementItemElectricalData())
            .WithIsSelectable(false)
            .WithIsMoveable(true)
            .WithConnectableSide(ConnectableSide.Left)
            .Build();
    }
}
