/*
 * Carries which physical quantities changed. An empty list means that everything changed, and
 * IsAllChanged reports that case.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts
{
  public sealed class DynamicsChangedEventArgs : EventArgs
  {

    #region CONSTRUCTION AND INITIALIZATION

    public DynamicsChangedEventArgs(params Physical[] changedPhysicals)
    {
      this.ChangedPhysicals = changedPhysicals;
      // Only an empty array counts as all changed. A null array leaves ChangedPhysicals null and
      // IsAllChanged false.
      this.IsAllChanged = changedPhysicals != null && changedPhysicals.Length == 0;
    }

    public DynamicsChangedEventArgs(IEnumerable<Physical> changedPhysicals)
    {
      if (changedPhysicals != null)
      {
        this.ChangedPhysicals = changedPhysicals.ToArray();
        this.IsAllChanged = !changedPhysicals.Any();
      }
      else
      {
        // Null input is treated like an empty sequence: ChangedPhysicals becomes an empty array
        // and IsAllChanged is true.
        this.ChangedPhysicals = new Physical[] { };
        this.IsAllChanged = true;
      }
    }

    #endregion CONSTRUCTION AND INITIALIZATION

    #region PROPERTIES

    public bool IsAllChanged { get; private set; }

    public Physical[] ChangedPhysicals { get; private set; }

    #endregion PROPERTIES

  }

}
