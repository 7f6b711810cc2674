/*
 * Bundles the outcome of a topology validation: flags, computed values and validated connections,
 * each settable only while the object is initialized.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;

namespace Shared.DQ.DomainModel;

public sealed record TopologyValidatorResult
{
  public ValidationFlags ValidationFlags
  {
    get;
    init;
  }
  public ValidationValues ValidationValues
  {
    get;
    init;
  }
  public IReadOnlyList<ValidatedDriveCliqConnection> Connections
  {
    get;
    init;
  }

  /// <summary>
  /// Defaults every property to a fresh empty object or empty array, so a default-constructed
  /// result exposes no null members.
  /// </summary>
  public TopologyValidatorResult()
  {
    this.ValidationFlags = new ValidationFlags();
    this.ValidationValues = new ValidationValues();
    this.Connections = Array.Empty<ValidatedDriveCliqConnection>();
  }
}
