using System.Reflection;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Common;

/// <summary>
/// Finds the model class of this assembly for a CAEX element: the class whose RefRoleClass names
/// one of the element's supported role classes, for the APC version asked (else the nearest
/// earlier version), and makes an instance of it.
/// </summary>
internal class ModelActivator
{
    private static readonly Type[] ModelTypes = typeof(ModelActivator).Assembly.GetTypes()
        .Where(t => !t.IsAbstract && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null)
        .ToArray();

    /// <summary>
    /// An instance of the class that implements the interface T.
    /// </summary>
    public T CreateImplementation<T>()
    {
        var type = ModelTypes.First(t => typeof(T).IsAssignableFrom(t));
        return (T)Activator.CreateInstance(type);
    }

    /// <summary>
    /// Null when no model class plays a role of the element.
    /// </summary>
    public static AutomationMlModelBase? CreateInstance(InternalElementType element, ApcVersion apcVersion)
    {
        var roles = element.SupportedRoleClass?.Select(role => role.RefRoleClassPath).ToList() ?? [];
        var type = ModelTypes
            .Where(t => typeof(AutomationMlModelBase).IsAssignableFrom(t))
            .Select(t => (Type: t, Role: t.GetCustomAttribute<RefRoleClassAttribute>(true)?.RefRoleClassPath,
                          Version: t.GetCustomAttribute<ApcVersionAttribute>(true)?.ApcVersion))
            .Where(c => c.Role != null && roles.Contains(c.Role) && c.Version <= apcVersion)
            .OrderBy(c => roles.IndexOf(c.Role))
            .ThenByDescending(c => c.Version)
            .ThenBy(c => Depth(c.Type))
            .Select(c => c.Type)
            .FirstOrDefault();
        return type == null ? null : (AutomationMlModelBase)Activator.CreateInstance(type);
    }

    private static int Depth(Type type)
    {
        var depth = 0;
        for (var t = type; t != null; t = t.BaseType)
        {
            depth++;
        }

        return depth;
    }
}
