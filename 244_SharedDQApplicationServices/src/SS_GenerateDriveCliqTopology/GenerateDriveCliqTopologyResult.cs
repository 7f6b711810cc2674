/*
 * Wraps one TopologyGeneratorResult so the topology generation service can return it with clone
 * and value-equality support. The parameterless constructor starts from an empty generator result,
 * while the other constructor stores whatever it is given, null included.
 */
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel;
using System;
using System.Collections.Generic;

namespace Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;

public sealed class GenerateDriveCliqTopologyResult : ICloneable<GenerateDriveCliqTopologyResult>, IEquatable<GenerateDriveCliqTopologyResult>
{
    public TopologyGeneratorResult TopologyGeneratorResult { get; }
    
    public GenerateDriveCliqTopologyResult()
    {
        TopologyGeneratorResult=new TopologyGeneratorResult();
    }
    
    public GenerateDriveCliqTopologyResult(TopologyGeneratorResult result)
    {
        TopologyGeneratorResult = result;
    }

    public GenerateDriveCliqTopologyResult Clone()
    {
        // The null-conditional CloneSafe call means a wrapper holding null clones to a wrapper
        // holding null instead of throwing.
        return new GenerateDriveCliqTopologyResult(TopologyGeneratorResult?.CloneSafe());
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        return Equals(obj as GenerateDriveCliqTopologyResult);
    }

    public bool Equals(GenerateDriveCliqTopologyResult other)
    {
        // Equality rests only on the wrapped result's default comparer, so two wrappers that both
        // hold null are equal.
        return other != null &&
               EqualityComparer<TopologyGeneratorResult>.Default.Equals(TopologyGeneratorResult, other.TopologyGeneratorResult);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(TopologyGeneratorResult);
    }
}
