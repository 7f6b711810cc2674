using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.IndustrialControls;

/// <summary>
/// Parameter orders differ between members. GetBaseModule and GetDigitalModules take device, graph,
/// then product service. GetModulesPluggedInRacks needs no product service at all.
/// IsCurrentOrVoltageMeasuringModule puts the product service first and takes an Article instead of
/// a Device. Positional calls must follow each signature. GetBaseModule returns a Module, while the
/// other lookups return Article sequences.
/// </summary>
public interface IIndustrialControlAnalyzer
{
    /// <summary>
    ///     Return the GMC.
    /// </summary>
    /// <param name="device">The device containing the GMC.</param>
    /// <param name="deviceGraph">The device graph containing the plugged in modules.</param>
    /// <param name="productService">The product service.</param>
    /// <returns>The base module of the GMC.</returns>
    Module GetBaseModule(Device device, ISolutionGraph deviceGraph, IProductService productService);

    /// <summary>
    ///     Return a set of currently configured digital base modules of the given GMC.
    /// </summary>
    /// <param name="device">The device containing the GMC.</param>
    /// <param name="deviceGraph">The device graph containing the plugged in modules.</param>
    /// <param name="productService">The product service.</param>
    /// <returns>A set of the currently configured digital modules.</returns>
    IEnumerable<Article> GetDigitalModules(Device device, ISolutionGraph deviceGraph, IProductService productService);

    /// <summary>
    ///     Return a set of currently configured modules which are plugged in a rack.
    /// </summary>
    /// <param name="device">The device containing the GMC.</param>
    /// <param name="deviceGraph">The device graph containing the plugged in modules.</param>
    /// <returns>A set of IC modules which are plugged in a rack.</returns>
    IEnumerable<Article> GetModulesPluggedInRacks(Device device, ISolutionGraph deviceGraph);

    /// <summary>
    ///     Determines whether given Article is a measuring module.
    /// </summary>
    /// <param name="productService">The product service to check module capabilities.</param>
    /// <param name="module">The given Article.</param>
    /// <returns>True if module is commits measuring capability</returns>
    bool IsCurrentOrVoltageMeasuringModule(IProductService productService, Article module);
}
