namespace Cyravex;

/// <summary>
/// A wrapper around environment version services
/// </summary>
public interface IEnvironmentVersionService
{
    #region Properties

    /// <summary>
    /// Gets the runtime version.
    /// </summary>
    /// <value>The runtime version.</value>
    string RuntimeVersion {get;}

    #endregion
}
