using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.MotionControl;

/// <summary>
/// Nullability differs by member. IsCpuPlugged accepts a null device. PluggedCpu accepts a null
/// device and a null graph and may return null when no CPU is plugged. IsTechnologyCpuPlugged
/// requires a non-null device. GetPluggedMemoryCard returns an Accessory, not a Module, and may be
/// null.
/// </summary>
public interface IMotionControlDeviceAnalyzer
{
    /// <summary>
    ///     Provides a set of only those device types which can act as a motion controller
    /// </summary>
    ISet<string> ControllerDeviceTypes { get; }

    /// <summary>
    ///     Check if this article is a Cpu
    /// </summary>
    /// <param name="productService">The product service used for analyzing the module</param>
    /// <param name="mlfb">The mlfb to analyze</param>
    /// <returns>True if it's a cpu</returns>
    bool IsArticleCpu(IProductService productService, string mlfb);

    /// <summary>
    ///     Check if this article is a EXTENDED Cpu with advanced safe kinematics options
    /// </summary>
    /// <param name="productService">The product service used for analyzing the module</param>
    /// <param name="mlfb">The mlfb to analyze</param>
    /// <returns>True if this cpu is a safe kinematics extended CPU.</returns>
    bool IsArticleExtendedWithSafeKinematicsCapable(IProductService productService, string mlfb);

    /// <summary>
    ///     Process the Article by mlfb and check for safety kinematics capability
    /// </summary>
    /// <param name="productService">The product service used for analyzing the module</param>
    /// <param name="mlfb">The mlfb to analyze</param>
    /// <returns>True if this cpu is a user-defined extended CPU.</returns>
    bool IsArticleExtendedWithUserDefinedKinematicsCapable(IProductService productService, string mlfb);

    /// <summary>
    ///     Check if this article is an EXTENDED Cpu
    /// </summary>
    /// <param name="productService">The product service used for analyzing the module</param>
    /// <param name="mlfb">The mlfb to analyze</param>
    /// <returns>True if this cpu is a standard extended CPU.</returns>
    bool IsArticleExtendedCapable(IProductService productService, string mlfb);

    /// <summary>
    ///     Processes the graph and checks if CPU is plugged.
    /// </summary>
    /// <param name="productService">The product service used for analyzing the module</param>
    /// <param name="solutionGraph">The graph containing the plugged in modules.</param>
    /// <param name="device">The device containing the GMC.</param>
    /// <returns>True if Cpu is plugged</returns>
    bool IsCpuPlugged(IProductService productService, ISolutionGraph solutionGraph, Device? device);

    /// <summary>
    ///     Processes the graph and gets the first plugged cpu if available.
    /// </summary>
    /// <param name="inDevice"></param>
    /// <param name="productService">the product service used for analyzing the module</param>
    /// <param name="solutionGraph">The graph containing the plugged in modules.</param>
    /// <returns>The Module</returns>
    Module? PluggedCpu(Device? inDevice, IProductService productService, ISolutionGraph? solutionGraph);

    /// <summary>
    ///     Determines if motion control is enabled for a device.
    /// </summary>
    /// <param name="device">The device to analyze.</param>
    /// <returns>True if motion control is enabled otherwise false.</returns>
    bool IsMotionEnabled(Device device);

    /// <summary>
    ///     Determines if extended motion control is enabled for a device.
    /// </summary>
    /// <param name="device">The device to analyze.</param>
    /// <returns>True if extended motion control is enabled otherwise false.</returns>
    bool IsExtendedMotionEnabled(Device device);

    /// <summary>
    ///     Determines if fail safe projection is enabled for a device.
    /// </summary>
    /// <param name="device">The device to analyze.</param>
    /// <returns>True if fail safe projection is enabled otherwise false.</returns>
    bool IsFailsafeEnabled(Device device);

    /// <summary>
    ///     Processes the graph and checks if a motion control Cpu is plugged.
    /// </summary>
    /// <param name="productService">The product service used for analyzing the module</param>
    /// <param name="solutionGraph">The graph containing the plugged in modules.</param>
    /// <param name="device">The device containing the GMC.</param>
    /// <returns>True if Cpu is plugged</returns>
    bool IsTechnologyCpuPlugged(IProductService productService, ISolutionGraph solutionGraph, Device device);

    /// <summary>
    ///     Checks for a Mlfb
    /// </summary>
    /// <param name="productService">The article service used for analyzing</param>
    /// <param name="mlfb">Mlfb to check against motion control</param>
    /// <param name="selectedMotionControlLevel">The selected motion control requirement level of the devices configuration.</param>
    /// <returns>True if Mlfb has property SupportsMotionControlRequirementLevel, otherwise False.</returns>
    bool HasArticleMatchingMotionControlCapability(IProductService productService, string mlfb,
        string selectedMotionControlLevel);

    /// <summary>
    ///     Gets the selected motion control level from the select drives device.
    ///     Motion level is required for checks against articles.
    ///     Detailed informations see article property SupportsMotionControlRequirementLevel and FailsafeFailsafe.
    /// </summary>
    /// <param name="device">The device in question.</param>
    /// <returns>Motion control level.</returns>
    string SelectedMotionControlLevel(Device device);

    /// <summary>
    ///     Processes the graph and gets the first plugged memory card if available.
    /// </summary>
    /// <param name="graph">Graph containing plugged in modules.</param>
    /// <param name="productService">The article service used for analyzing.</param>
    /// <param name="device">Device to check against.</param>
    /// <returns>The module.</returns>
    Accessory? GetPluggedMemoryCard(ISolutionGraph graph, IProductService productService, Device device);

    /// <summary>
    ///     Processes by mlfb and checks for a more than 4Axis capability
    /// </summary>
    /// <param name="productService">The product service used for analyzing the module</param>
    /// <param name="mlfb">The mlfb to analyze</param>
    /// <returns>True if this cpu is a more than 4Axis capable CPU.</returns>
    bool IsArticleExtendedWithMoreThan4DCapable(IProductService productService, string mlfb);
}
