namespace Cyravex.Base.Prism.SelectionTool.Services
{
    using System.Collections.Generic;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.ValueObjects;

    /// <summary>
    /// Finds base unit mlfb numbers for satellite modules.
    /// </summary>
    public interface IBaseUnitCalculatorService
    {
        /// <summary>
        /// Gets the base unit mlfb for a satellite module.
        /// </summary>
        /// <param name="solutionGraph">The solution graph to add the base unit to.</param>
        /// <param name="device">The device which has the satellite module.</param>
        /// <param name="module">The satellite module to use for base unit calculation.</param>
        /// <param name="selection">Additional configuration values, e.g. <see cref="BaseUnitSelection"/> with properties for cooling type, safe MLFB, etc.</param>
        /// <param name="preferInfeed">If <c>true</c>, infeed base unit variants will be preferred.</param>
        /// <returns></returns>
        string? GetBuMlfb(ISolutionGraph solutionGraph, Device device, Module module, BaseUnitSelection selection, bool preferInfeed);

        /// <summary>
        /// Returns a list of matching base unit MLFB numbers based on the provided properties.
        /// </summary>
        /// <param name="buProperties">The properties of the base unit.</param>
        /// <returns>List of matching base unit MLFB numbers.</returns>
        IEnumerable<string> GetPossibleBaseUnitsByProperties(Dictionary<string, string> buProperties);
    }
}
