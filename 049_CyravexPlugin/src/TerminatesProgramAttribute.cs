namespace Cyravex.Plugin;

/// <summary>
///   Indicates that the marked method unconditionally terminates control flow execution.
///   For example, it could unconditionally throw exception.
///   Obsolete, use [ContractAnnotation("=&gt; halt")] instead.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
[Obsolete("Use [ContractAnnotation('=> halt')] instead")]
internal sealed class TerminatesProgramAttribute : Attribute;
