using System;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

/// <summary>
/// Defines bindable dynamics.
/// </summary>
public interface IBindableDynamics
{
    /// <summary>
    /// Notifies that the physical data shall be constant.
    /// </summary>
    /// <param name="physical">The physical data.</param>
    /// <param name="constantValue">The constant value.</param>
    void SetConstant(Physical physical, double constantValue);

    /// <summary>
    /// Binds the specified physical dynamics to the given source dynamics.
    /// </summary>
    /// <param name="physical">The source physical.</param>
    /// <param name="source">The source dynamics.</param>
    void Bind(Physical physical, IPhysicalDynamics source);

    /// <summary>
    /// Binds the specified physical dynamics to the given source dynamics.
    /// </summary>
    /// <param name="physical">The source physical.</param>
    /// <param name="physicalFunction">The source physical function.</param>
    void Bind(Physical physical, SteadyFunction physicalFunction);

    /// <summary>
    /// Binds the specified physical dynamics to the points given.
    /// </summary>
    /// <param name="physical">The source physical.</param>
    /// <param name="points">The source points.</param>
    void Bind(Physical physical, IEnumerable<IDataPoint> points);

    /// <summary>
    /// Binds the specified physical dynamics to the given source dynamics.
    /// </summary>
    /// <param name="physical">The source physical.</param>
    /// <param name="source">The source dynamics.</param>
    /// <param name="convert">The conversion handling closure.</param>
    void Bind(Physical physical, IPhysicalDynamics source, Func<double, double> convert);

    /// <summary>
    /// Binds the specified physical dynamics to the given source dynamics.
    /// </summary>
    /// <param name="physical">The source physical.</param>
    /// <param name="source">The source dynamics.</param>
    /// <param name="factor">The term to mulitply the value by.</param>
    void Bind(Physical physical, IPhysicalDynamics source, double factor);

    /// <summary>
    /// Binds the specified physical dynamics to the given source dynamics.
    /// </summary>
    /// <param name="physical">The source physical.</param>
    /// <param name="source">The source dynamics.</param>
    /// <param name="convert">The conversion handling closure.</param>
    /// <param name="affectedPhysicals">The affected physicals.</param>
    void Bind(Physical physical, IPhysicalDynamics source, Func<IPhysicalDynamics, double, double> convert,
            params Physical[] affectedPhysicals);

    /// <summary>
    /// Binds the specified physical dynamics to the given source dynamics.
    /// </summary>
    /// <param name="physical">The source physical.</param>
    /// <param name="signedDependee">The dependee elevating the source to an signed state.</param>
    /// <param name="source">The source dynamics.</param>
    /// <param name="convert">The conversion handling closure.</param>
    /// <param name="affectedPhysicals">The affected physicals.</param>
    void BindSignDependent(Physical physical, Physical signedDependee, IPhysicalDynamics source,
            Func<IPhysicalDynamics, double, double> convert, params Physical[] affectedPhysicals);
}
