/*
 * Groups an axis's optional function modules into four PerformanceModule slots and one
 * SamplingModule slot. Clone copies each module that is present through its own Clone. Equals and
 * GetHashCode work slot by slot. GetPerformanceModulesWithNames uses reflection to list the
 * PerformanceModule slots by property name.
 */
using Shared.CE.DomainModel.FunctionModules;
using Shared.Common.DomainModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Shared.CE.DomainModel;

public class FunctionModuleContainer : ICloneable<FunctionModuleContainer>
{
    public PerformanceModule? SetpointChanel { get; set; }

    public PerformanceModule? ExtendedBrakeControl { get; set; }

    public PerformanceModule? TechnologyController { get; set; }

    public PerformanceModule? ExtendedMessages { get; set; }

    public SamplingModule? BasicPositioner { get; set; }

    /// <summary>
    /// Lets Clone build an instance with an object initializer, while outside code has to use the
    /// public constructor, which is marked obsolete.
    /// </summary>
    private FunctionModuleContainer()
    {
    }

    [Obsolete("Use IFunctionModuleContainerFactory.")]
    public FunctionModuleContainer(
        PerformanceModule? setpointChanel,
        PerformanceModule? extendedBrakeControl,
        PerformanceModule? technologyController,
        PerformanceModule? extendedMessages,
        SamplingModule? basicPositioner)
    {
        SetpointChanel = setpointChanel;
        ExtendedBrakeControl = extendedBrakeControl;
        TechnologyController = technologyController;
        ExtendedMessages = extendedMessages;
        BasicPositioner = basicPositioner;
    }

    public FunctionModuleContainer Clone()
        => new()
        {
            SetpointChanel = SetpointChanel?.Clone(),
            ExtendedBrakeControl = ExtendedBrakeControl?.Clone(),
            ExtendedMessages = ExtendedMessages?.Clone(),
            TechnologyController = TechnologyController?.Clone(),
            BasicPositioner = BasicPositioner?.Clone(),
        };

    /// <summary>
    /// No separate null or reference check is needed here because the pattern match fails for null
    /// and for other types. The default comparer treats two null slots as equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not FunctionModuleContainer other)
            return false;

        return EqualityComparer<PerformanceModule?>.Default.Equals(SetpointChanel, other.SetpointChanel)
               && EqualityComparer<PerformanceModule?>.Default.Equals(ExtendedBrakeControl, other.ExtendedBrakeControl)
               && EqualityComparer<PerformanceModule?>.Default.Equals(TechnologyController, other.TechnologyController)
               && EqualityComparer<PerformanceModule?>.Default.Equals(ExtendedMessages, other.ExtendedMessages)
               && EqualityComparer<SamplingModule?>.Default.Equals(BasicPositioner, other.BasicPositioner);
    }

    public override int GetHashCode()
        => HashCode.Combine(SetpointChanel, ExtendedBrakeControl, TechnologyController, ExtendedMessages, BasicPositioner);

    /// <summary>
    /// Only properties whose declared type is exactly PerformanceModule match, so BasicPositioner
    /// is left out. A slot that is null still yields an entry whose Module is null. GetType() also
    /// picks up the properties of a derived class, and GetProperties does not promise any order.
    /// </summary>
    public IEnumerable<(string Name, PerformanceModule? Module)> GetPerformanceModulesWithNames()
        => GetType()
            .GetProperties(BindingFlags.Instance | BindingFlags.Public)
            .Where(x=>x.PropertyType == typeof(PerformanceModule))
            .Select(x=> (x.Name, x.GetValue(this) as PerformanceModule));
}
