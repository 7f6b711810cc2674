namespace Cyravex;

/// <summary>
/// Defines a strategy for moving objects within a project.
/// </summary>
public interface IInsertStrategy
{
    /// <summary>
    /// Determines whether this strategy is capable of moving a given object.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns>
    /// True if this strategy is capable of moving the specified object; otherwise, false.
    /// </returns>
    bool CanInsert (object obj);
    /// <summary>
    /// Gets the target that the given object belongs into.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns></returns>
    object GetTarget (object obj);

    /// <summary>
    /// Inserts the specified objects into the given targets.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="targets">The targets.</param>
    /// <returns></returns>
    System.Collections.Generic.IEnumerable<object> Insert (object obj, params object[] targets);
}
