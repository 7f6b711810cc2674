using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

/// <summary>
/// Defines a profile, including charactristics and behaviour.
/// </summary>
public interface IProfile : ITimedElement
{
    /// <summary>
    /// Gets the physicals for "complete application profile".
    /// </summary>
    /// <value>The physicals complete.</value>
    IEnumerable<Physical> AvailablePhysicalsComplete { get; }

    /// <summary>
    /// Gets the physicals available for load calculations.
    /// </summary>
    /// <value>The physicals for load.</value>
    IEnumerable<Physical> AvailablePhysicalsForLoad { get; }

    /// <summary>
    /// Gets the physicals available for motion calculations.
    /// </summary>
    /// <value>The physicals for motion.</value>
    IEnumerable<Physical> AvailablePhysicalsForMotion { get; }

    /// <summary>
    /// Retrieves all available parameters usable for load calculations.
    /// </summary>
    /// <value>The parameter for load calculation.</value>
    IEnumerable<PhysicalParameter> AvailablePhysicalParameterForLoad { get; }

    /// <summary>
    /// Retrieves all available parameters usable for load calculations.
    /// </summary>
    /// <value>The parameter for load calculation.</value>
    IEnumerable<PhysicalParameter> AvailablePhysicalParameterForMotion { get; }

    /// <summary>
    /// Gets or sets the start conditions.
    /// </summary>
    /// <value>The start conditions.</value>
    IStartConditions StartConditions { get; }

    /// <summary>
    /// Gets the movements.
    /// </summary>
    /// <value>The movements.</value>
    IEnumerable<IMovement> Movements { get; }

    /// <summary>
    /// Gets the type of the applications.
    /// </summary>
    /// <value>The type of the applications.</value>
    ApplicationType TypeOfApplication { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance is defined.
    /// </summary>
    /// <value><c>true</c> if this instance is defined; otherwise, <c>false</c>.</value>
    bool IsDefined { get; }

    /// <summary>
    /// Gets the export data.
    /// </summary>
    /// <value>The export data.</value>
    ProfilerDataOutput ExportData { get; }

    /// <summary>
    /// Gets profile overall characteristics.
    /// </summary>
    ProfileInfo Characteristics { get; }

    /// <summary>
    /// Gets the format of the import.
    /// </summary>
    /// <value>The format of the import.</value>
    ImportFormat ImportFormat { get; set; }

    /// <summary>
    /// Clears the profile up from user interactions.
    /// </summary>
    void Clear();

    /// <summary>
    /// Deletes the specified movement from the profile.
    /// </summary>
    /// <param name="movement">The movement.</param>
    void Delete(IMovement movement);

    /// <summary>
    /// Inserts a move between the specified indexes.
    /// </summary>
    /// <param name="index">The index where to insert.</param>
    /// <returns>The inserted move.</returns>
    IMovement Insert(int index);

    /// <summary>
    /// Imports the rasterized dynamics into this profile.
    /// </summary>
    /// <param name="rasterized">The rasterized.</param>
    /// <param name="format">The format.</param>
    void ImportDynamics(IRasterizedDynamics rasterized, ImportFormat format);
}
