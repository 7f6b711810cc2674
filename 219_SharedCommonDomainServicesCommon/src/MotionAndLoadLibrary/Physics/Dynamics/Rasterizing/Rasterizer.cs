/*
 * Samples the curves of an IPhysicalDynamics at a shared list of time points and records each
 * physical's sampled values and approximate minimum and maximum. Rasterize picks the physicals
 * that still need work and widens the merged time range from their closed ranges. When that range
 * grew, it rebuilds the snapshots and samples again everything already done, then fills each
 * snapshot in parallel or one physical at a time. Snapshot times come from OverrideSlices, else a
 * fixed TimeInterval over TimeRange, else the dynamics' own time slices. The isRasterized and
 * extrema arrays are indexed by the Physical enum value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics.Rasterizing
{
  /// <summary>
  /// Rasterisiert Kurve bzgl. der Zeit.
  /// </summary>
  [TraceTopic("PhysicalDynamics")]
  public class Rasterizer : IRasterizedDynamics
  {

    #region CLASSES, ENUMS

    /// <summary>
    /// Argument for Performing. NumSnapshots is set for both event types, Physical only for
    /// PhysicalRasterized.
    /// </summary>
    public class RasterizeEventArgs : EventArgs
    {
      public RasterizeEventArgs(RasterizeEventType eventType)
      {
        this.EventType = eventType;
      }

      public RasterizeEventType EventType { get; private set; }

      public int NumSnapshots { get; set; }

      public Physical Physical { get; set; }
    }

    public enum RasterizeEventType
    {
      CreateSnapshots,
      PhysicalRasterized
    }

    /// <summary>
    /// Pairs a physical with its data, so the lookup on the dynamics happens before any parallel
    /// work starts.
    /// </summary>
    class RasterizeTask
    {
      public Physical Physical { get; set; }
      public IDynamicData Data { get; set; }
    }

    #endregion CLASSES, ENUMS

    #region CONSTANTS

    internal const int Unrasterized = -1;

    #endregion CONSTANTS

    #region FIELDS

    /// <summary>
    /// Static counter that gives each instance the ID shown by ToString.
    /// </summary>
    private static int nextID;

    /// <summary>
    /// Sizes the per-physical arrays. Indexing them by the integer value of a Physical relies on
    /// the enum values running from 0 to this count minus one.
    /// </summary>
    internal static readonly int NumExistingPhysicals = Enum.GetValues(typeof(Physical)).Length;

    private ValueRange? overrideTimeRange;
    /// <summary>
    /// Starts empty and only grows as closed ranges are merged in. It is ignored while an override
    /// is set.
    /// </summary>
    private ValueRange mergedTimeRange = ValueRange.Empty;

    private IPhysicalDynamics dyn;

    private int instanceID = nextID++;

    private bool[] isRasterized;
    private IExtremaInfo[] extrema;

    #endregion FIELDS

    #region EVENTS

    /// <summary>
    /// Is fired after the snapshots are created and after each physical is rasterized.
    /// </summary>
    public event EventHandler<RasterizeEventArgs> Performing;

    #endregion EVENTS

    #region CONSTRUCTION AND INITIALIZATION

    public Rasterizer(IPhysicalDynamics dynamics)
    {
      if (dynamics == null)
      {
        throw new ArgumentNullException("dynamics");
      }

      this.dyn = dynamics;
      this.isRasterized = new bool[NumExistingPhysicals];
      this.extrema = new IExtremaInfo[NumExistingPhysicals];

      // Parallel rasterizing is the default.
      this.EnableParallel = true;
    }

    /// <summary>
    /// When set and OverrideSlices is null, CreateSnapshots samples TimeRange at this step.
    /// </summary>
    public double? TimeInterval { get; set; }

    /// <summary>
    /// Takes precedence over both TimeInterval and the time slices of the dynamics.
    /// </summary>
    public double[] OverrideSlices { get; set; }

    /// <summary>
    /// The current (physical independend) snapshots.
    /// </summary>
    public IList<IDynamicSnapshot> Snapshots { get; private set; }

    /// <summary>
    /// The currently raserized time range. 
    /// </summary>
    public ValueRange TimeRange
    {
      get
      {
        if (!this.overrideTimeRange.HasValue)
        {
          return this.mergedTimeRange;
        }

        return this.overrideTimeRange.Value;
      }
      // Setting this does not discard existing Snapshots, and while an override exists Rasterize
      // never resets them. The new range therefore only affects snapshots that are not yet
      // created.
      set
      {
        this.overrideTimeRange = value;
      }
    }

    public bool EnableParallel { get; set; }

    /// <summary>
    /// Passed to GetTimeSlices when the dynamics supply their own slices.
    /// </summary>
    public bool PreferCompleteness { get; set; }

    #endregion CONSTRUCTION AND INITIALIZATION

    #region IRasterizedDynamics

    public Physical[] GetPhysicals()
    {
      // Lists, in enum order, every Physical already rasterized.
      var v = Enum.GetValues(typeof(Physical)).Cast<Physical>().Where(p => this.IsRasterized(p));
      return v.ToArray();
    }

    public void Rasterize(params Physical[] physicals)
    {
      // Null or empty means all physicals the dynamics provide.
      if (physicals == null || physicals.Length == 0)
      {
        // Default: Alle evaluierten Physicals.
        physicals = this.dyn.Physicals;
      }

      // Ist bereits rasterisiert?
      List<Physical> toRasterize = new List<Physical>(physicals.Length);

      for (int i = 0; i < physicals.Length; i++)
      {
        if (!this.IsRasterized(physicals[i]))
        {
          toRasterize.Add(physicals[i]);
        }
      }

      // Nothing new to do, so the existing snapshots and extrema stay untouched.
      if (!toRasterize.Any())
      {
        return;
      }

      // Throws before any snapshot or flag is changed, so a bad request leaves the state as it
      // was.
      IEnumerable<Physical> missingInDyn = toRasterize.Where(p => !this.dyn.Physicals.Contains(p));

      if (missingInDyn.Any())
      {
        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Missing in PhysicalDynamics: {0}", string.Join(", ", missingInDyn.ToArray())));
      }

      if (!this.overrideTimeRange.HasValue)
      {
        // Ggfs. TimeRange updaten (es kann ja nur mehr werden.
        ValueRange updatedTimeRange = this.mergedTimeRange;

        // Only closed ranges are merged. For example, a merged range of 0 to 2 and a new physical
        // over 1 to 5 give 0 to 5, which differs and so invalidates the snapshots.
        var collectTimeRanges = toRasterize.Select(p => this.dyn[p].TimeRange).Where(r => r.IsClosed);
        foreach (var r in collectTimeRanges)
        {
          updatedTimeRange.Merge(r);
        }

        if (updatedTimeRange != this.mergedTimeRange)
        {
          this.TraceVerbose("Invalidate snapshots");
          this.mergedTimeRange = updatedTimeRange;

          // MultiRasterize
          toRasterize = this.GetPhysicals().Concat(toRasterize).ToList();

          // Snapshots neu erstellen
          this.Snapshots = null;
        }
      }

      if (this.Snapshots == null)
      {
        // Reached on the first call, or after the snapshots were invalidated above.
        this.CreateSnapshots();
      }

      this.TraceInfo("Rasterize: {0}", string.Join(", ", toRasterize));
      // ToArray performs the dynamics lookups here, on the calling thread.
      var tasks = toRasterize.Select(p => new RasterizeTask()
      {
        Physical = p,
        Data = this.dyn[p]
      }).ToArray();

      if (this.EnableParallel)
      {
        // Each task writes its own value in every snapshot and its own slots in isRasterized and
        // extrema, keyed by its physical.
        Parallel.ForEach(tasks, (task) =>
        {
          this.RasterizeFunction(task);
          this.isRasterized[(int)task.Physical] = true;
        });
      }
      else
      {
        foreach (var t in tasks)
        {
          this.RasterizeFunction(t);
          this.isRasterized[(int)t.Physical] = true;
          // GetExtrema calls Rasterize again, but the flag is already set, so that call returns at
          // once.
          this.TraceVerbose("{0}: {1}", t.Physical, this.GetExtrema(t.Physical));
        }
      }

      // Only the concrete PhysicalDynamics type is told about this rasterizer. Other
      // implementations are not told.
      PhysicalDynamics physDyn = this.dyn as PhysicalDynamics;
      if (physDyn != null)
      {
        physDyn.AttachRasterized(this);
      }
    }

    /// <summary>
    /// Unlike Rasterize, null or empty does not mean all physicals here; it simply returns true.
    /// </summary>
    public bool AreAllRasterized(params Physical[] physicals)
    {
      if (physicals == null || physicals.Length == 0)
      {
        return true;
      }

      for (int i = 0; i < physicals.Length; i++)
      {
        if (!this.isRasterized[(int)physicals[i]])
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Checks only whether the dynamics provide the physicals, not whether they are already
    /// rasterized.
    /// </summary>
    public bool CanRasterize(params Physical[] physicals)
    {
      // Ist this.dynamics null, matchen die Physicals nicht.
      return this.dyn != null && physicals.All(p => this.dyn.Physicals.Contains(p));
    }

    public IExtremaInfo GetExtrema(Physical physical)
    {
      // May rebuild the snapshots and rasterize other physicals again if this physical widens the
      // time range.
      this.Rasterize(physical);
      return this.extrema[(int)physical];
    }

    #endregion IRasterizedDynamics

    #region METHODS

    public override string ToString()
    {
      return "Rasterizer | " + this.instanceID.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Führt die Rasterisierung durch.
    /// </summary>
    /// <param name="task">Dynamische Daten.</param>
    private void RasterizeFunction(RasterizeTask task)
    {
      // Start values that any real sample beats. If every y is NaN, all comparisons fail and both
      // X values stay NaN.
      DataPoint minimum = new DataPoint(double.NaN, double.MaxValue);
      DataPoint maximum = new DataPoint(double.NaN, double.MinValue);

      // CreateSnapshots adds only RasterizedSnapshot items, so OfType filters nothing out of its
      // lists.
      foreach (var s in this.Snapshots.OfType<RasterizedSnapshot>())
      {
        var y = task.Data.GetY(s.Time);

        if (y > maximum.Y)
        {
          maximum.X = s.Time;
          maximum.Y = y;
        }

        if (y < minimum.Y)
        {
          minimum.X = s.Time;
          minimum.Y = y;
        }

        s[task.Physical] = y;
      }

      // Extremstellen-Approximierung
      var previousTime = this.Snapshots.First().Time + 1e-7;
      var y0 = task.Data.GetY(previousTime);

      if (y0 > maximum.Y)
      {
        maximum.X = previousTime;
        maximum.Y = y0;
      }

      if (y0 < minimum.Y)
      {
        minimum.X = previousTime;
        minimum.Y = y0;
      }

      var nextTime = this.Snapshots.Last().Time - 1e-7;
      var yn = task.Data.GetY(nextTime);

      if (yn > maximum.Y)
      {
        maximum.X = nextTime;
        maximum.Y = yn;
      }

      if (yn < minimum.Y)
      {
        minimum.X = nextTime;
        minimum.Y = yn;
      }

      this.extrema[(int)task.Physical] = new ExtremaInfo(minimum, maximum);

      // In parallel mode this is raised on worker threads, possibly at the same time for several
      // physicals.
      if (this.Performing != null)
      {
        this.Performing(this, new RasterizeEventArgs(RasterizeEventType.PhysicalRasterized)
        {
          NumSnapshots = this.Snapshots.Count,
          Physical = task.Physical
        });
      }
    }

    /// <summary>
    /// Erstellt Snapshot-Liste.
    /// </summary>
    private void CreateSnapshots()
    {
      // Precedence is OverrideSlices, then TimeInterval over TimeRange, then the slices from
      // IRasterizeInfo.
      double[] slices = this.OverrideSlices;

      if (slices == null)
      {
        if (this.TimeInterval.HasValue)
        {
          slices = this.GetIntervalSlices(this.TimeRange, this.TimeInterval.Value).ToArray();
        }
        else
        {
          IRasterizeInfo info = this.dyn as IRasterizeInfo;
          if (info != null)
          {
            if (info.IsTimeSliced)
            {
              slices = info.GetTimeSlices(this.PreferCompleteness).ToArray();
            }
            else
            {
              // Dynamics that neither slice time nor get an interval cannot be rasterized.
              throw new NotSupportedException();
            }
          }
          else
          {
            throw new NotSupportedException();
          }
        }
      }

      this.TraceVerbose("Create {0} snapshots", slices.Length);
      this.Snapshots = new List<IDynamicSnapshot>(slices.Length);
      for (int i = 0; i < slices.Length; i++)
      {
        // Each snapshot gets its list index and its time.
        this.Snapshots.Add(new RasterizedSnapshot(i, slices[i]));
      }

      if (this.Performing != null)
      {
        this.Performing(this, new RasterizeEventArgs(RasterizeEventType.CreateSnapshots)
        {
          NumSnapshots = slices.Length,
        });
      }
    }

    /// <summary>
    /// For the range 0 to 1 with interval 0.3, this gives 0, 0.3, 0.6, 0.9 and then 1. The step to
    /// 1.2 ends the loop, and the maximum is appended. Rounding to five decimals keeps accumulated
    /// error from producing times such as 0.8999999. When a step lands exactly on the maximum, as
    /// with 0.25 over 0 to 0.5, the loop stops and the maximum appears only once.
    /// </summary>
    private IEnumerable<double> GetIntervalSlices(ValueRange timeRange, double interval)
    {
      List<double> slices = new List<double>();

      double t = timeRange.Minimum;

      do
      {
        slices.Add(t);
        t += interval;
        t = System.Math.Round(t, 5);
      }
      while (!(t >= timeRange.Maximum));

      slices.Add(timeRange.Maximum);

      return slices;
    }

    private bool IsRasterized(Physical physical)
    {
      return this.isRasterized[(int)physical];
    }

    #endregion METHODS

  }

  public static class RasterizeSettings
  {
    public static double GetTimeInterval(ValueRange timeRange)
    {
      // Half a percent of the width. A range 10 wide gives 0.05, about 200 slices.
      return timeRange.Width * 0.005;
    }
  }

}
