/*
 * Bundles the converter data, line module data, optional braking module data and culture that
 * DC-link work reads. Clone produces a new wrapper around the same shared instances.
 */
using System.Collections.Generic;
using System.Globalization;
using Shared.Common.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Internal;

namespace Shared.DCLink.DomainServices.Helpers;

public sealed class DataForDcLink : ICloneable<DataForDcLink>
{
    /// <summary>
    /// Key is device order number.
    /// </summary>
    public IReadOnlyDictionary<string, IConverterDataForDclink> ConverterData { get; }

    /// <summary>
    /// Key is line module order number.
    /// </summary>
    public IReadOnlyDictionary<string, ILineModuleDataForDcLink> LineModuleData { get; }

    /// <summary>
    /// Null when no braking module is part of the data.
    /// </summary>
    public IBrakingModuleData? BrakingModuleData { get; }

    public CultureInfo CultureInfo { get; }

    /// <summary>
    /// The dictionaries and other arguments are stored by reference, not copied.
    /// </summary>
    public DataForDcLink(IReadOnlyDictionary<string, IConverterDataForDclink> converterData,
                         IReadOnlyDictionary<string, ILineModuleDataForDcLink> lineModuleData,
                         IBrakingModuleData? brakingModuleData,
                         CultureInfo cultureInfo)
    {
        ConverterData = converterData;
        LineModuleData = lineModuleData;
        BrakingModuleData = brakingModuleData;
        CultureInfo = cultureInfo;
    }

    /// <summary>
    /// The clone is shallow: both instances share the same dictionaries, braking module data and
    /// culture object.
    /// </summary>
    public DataForDcLink Clone()
    {
        return new DataForDcLink(ConverterData,
                                 LineModuleData,
                                 BrakingModuleData,
                                 CultureInfo);
    }
}
