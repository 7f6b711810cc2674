using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Product;

/// <summary>
/// Base class for CpD group types based on extensible group types
/// </summary>
public abstract class CpdGroupType : ExtensibleGroupType 
{
}
