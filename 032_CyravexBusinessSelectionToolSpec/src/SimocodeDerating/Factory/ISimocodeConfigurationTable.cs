using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Specific.SimocodeDerating.Factory;

/// <summary>
///     Represents an abstract container class for the configuration of Simocode solutions.
/// </summary>
public interface ISimocodeConfigurationTable
{
    /// <summary>
    ///     Provides a set of all derating groups which are valid for the tuple of Simocode MLFB and module MLFB.
    /// </summary>
    /// <param name="simocodeMlfb">The MLFB of the Simocode device, also known as Main Device</param>
    /// <param name="articleMlfb">The MLFB of the module to be plugged in</param>
    /// <returns>A set of all groups, which are valid for the MLFBs of the device and the module to be plugged in</returns>
    IEnumerable<SimocodeMaxPluggedModuleRestrictionGroup> RelationsGroupsFor(string simocodeMlfb, string articleMlfb);
}
