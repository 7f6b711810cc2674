using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.Common.DomainServices.Commons;

/// <summary>
/// Completes a partial DRIVE-CLiQ endpoint. Implementations are tried in ascending Priority order,
/// and Supports is checked before TryFill.
/// </summary>
public interface IDriveCliqEndpointCompleter
{
    /// <summary>
    /// Lower means will be tried first, with non-randomization and 'pure' priority values (null).
    /// </summary>
    int Priority { get; }

    /// <summary>
    /// A pre-filter and maybe some very small useful code if there is just one id needed.
    /// Must: check, if somehow possible to set, since no exception will follow when TryFill is called anyway. If it returns false,
    /// it should fall back to End.Invalid. Does not set the cache.
    /// Not called inside Is validation or such to avoid troubles if is accidentally called twice.
    /// </summary>
    /// <param name="partial">The endpoint to partial fill.</param>
    /// <returns>True, if TryFill will succeed for the given input.</returns>
    bool Supports(DriveCliqEndpoint partial);

    /// <summary>
    /// Tries to fill the partial DC endpoint. Empty endpoint sets all possible input params and determines the other.
    /// If possible, also use data from extended properties of the input to avoid falling back to "not per choice" solutions.
    /// If everything is set in the input, this is a Full filling and an exception is to be thrown.
    /// Returns false, if none of the dependees is filled, only one is very likely, but in some cases it may still work to simply determine the final one.
    /// The endpoint is expected to be a clone of the original endpoint, since the original ext props are needed and the fill one must not contain them here.
    /// Using the same instance may lead to troubles (exceptions) if extended properties are getting rechecked.
    /// </summary>
    /// <param name="partial">The input endpoint with the extended properties to be read.</param>
    /// <param name="full">The filled full-like endpoint that fulfills this,
    /// or, if failed, null. Never will be the same instance, always a clone of input. Example: DriveObject given, DO id + base interface idx is filled here</param>
    /// <returns>True on success, false on error.</returns>
    bool TryFill(DriveCliqEndpoint partial, out DriveCliqEndpoint full);
}
