/*
 * Holds one terminal module entry (type, name, order number, performance level and creation time)
 * and gives it value semantics. Clone copies every property into a new instance, and Equals and
 * GetHashCode both use the same six properties, so equal containers hash alike.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainModel.TerminalModules;

public class TerminalModuleContainer : ICloneable<TerminalModuleContainer>
{
    public DateTime CreationTime { get; set; }
    public String   Id           { get; set; }

    public TerminalModule TerminalModuleType { get; set; }

    public String Name { get; set; }

    public String OrderNumber { get; set; }

    public PerformanceLevel PerformanceLevel { get; set; }

    /// <summary>
    /// This is a property-by-property copy, so a property added later must also be added here, in
    /// Equals and in GetHashCode to keep the three in step.
    /// </summary>
    public TerminalModuleContainer Clone() => new()
    {
        Id                  = Id,
        TerminalModuleType  = TerminalModuleType,
        Name                = Name,
        OrderNumber         = OrderNumber,
        PerformanceLevel    = PerformanceLevel,
        CreationTime        = CreationTime
    };


    public override Boolean Equals(Object? obj)
    {
        // Any other type, including null, compares unequal.
        if (obj is not TerminalModuleContainer other)
        {
            return false;
        }

        return Id               == other.Id            
            && TerminalModuleType == other.TerminalModuleType 
            && Name             == other.Name          
            && OrderNumber      == other.OrderNumber   
            && PerformanceLevel == other.PerformanceLevel 
            && CreationTime     == other.CreationTime;
    }

    public override Int32 GetHashCode() => HashCode.Combine
        (Id
       , TerminalModuleType
       , Name
       , OrderNumber
       , PerformanceLevel
       , CreationTime
        );
}
