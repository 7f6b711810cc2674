/*
 * Picks IEC fuses from the _3NA catalogue table of the product database. The table is read once
 * per process and shared by every instance. That one read keeps only gG rows whose let-through
 * energy and current curve file names are both valid. SelectFuse and SelectFuseMlfb filter the
 * table by exact rated current, voltage, operating class and ambient temperature range. They then
 * order the matches with IecFusesTableElementSortingComparer and take the first one. GetFuse and
 * GetFuseDetails look a fuse up by article number, and every FuseDetails result carries the
 * injected curve data provider.
 */
using Dapper;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using Siemens.Dalrilin.PmdDataLib.Database;

using System.Data;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

using Fuse3NA = Siemens.Dalrilin.PmdDataLib.Common.Pmds.Fuse3NA;

namespace Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused
{
  public class IecFuseSelector : IIecFuseSelector
  {
    /// <summary>
    /// Loaded on the first access to Value. The default Lazy mode runs ReadFusesTable at most once,
    /// even under concurrent access. An exception thrown by that call is cached and rethrown on
    /// every later access.
    /// </summary>
    private static readonly Lazy<IReadOnlyList<IecFusesTableElement>> m_FusesTable = new(ReadFusesTable);
    /// <summary>
    /// Both the loader and the selectors check this list. A request for any other class returns
    /// null before Value is read, so such a request never triggers the database load.
    /// </summary>
    private static readonly IReadOnlyList<FuseOperatingClass> m_SupportedOperationClasses =
    [
      FuseOperatingClass.GG
    ];

    private readonly IComparer<IecFusesTableElement> m_SortingComparer = new IecFusesTableElementSortingComparer();
    private readonly ICurveDataProvider m_CurveDataProvider;

    public IecFuseSelector(ICurveDataProvider curveDataProvider)
    {
      m_CurveDataProvider = curveDataProvider;
    }

    /// <summary>
    /// Applies the same filter and ordering as SelectFuse but returns only the article number. The
    /// result is null when the class is unsupported or no row fits.
    /// </summary>
    public string? SelectFuseMlfb(int fuseRatedCurrent, int voltage, int ambientAirTemperature, FuseOperatingClass fuseOperatingClass)
    {
      if (!m_SupportedOperationClasses.Contains(fuseOperatingClass))
      {
        return null;
      }

      // For example, a request for 63 A, 400 V, ambient 40 and gG fits a 63 A row rated 500 V with
      // a range of -25 to 55. It does not fit a 63 A row rated 690 V or an 80 A row.
      return m_FusesTable.Value
        .Where(e => DoesFuseFit(e, fuseRatedCurrent, voltage, ambientAirTemperature, fuseOperatingClass))
        .OrderBy(e => e, m_SortingComparer)
        .FirstOrDefault()?.Mlfb;
    }

    /// <summary>
    /// Converts the best-ranked fitting row into FuseDetails and turns the stored integers into
    /// quantities in amperes and volts.
    /// </summary>
    public FuseDetails? SelectFuse(int fuseRatedCurrent, int voltage, int ambientAirTemperature, FuseOperatingClass fuseOperatingClass)
    {
      if (!m_SupportedOperationClasses.Contains(fuseOperatingClass))
      {
        return null;
      }

      IecFusesTableElement? fuse = m_FusesTable.Value
        .Where(e => DoesFuseFit(e, fuseRatedCurrent, voltage, ambientAirTemperature, fuseOperatingClass))
        .OrderBy(e => e, m_SortingComparer)
        .FirstOrDefault();

      if (fuse != null)
      {
        return new FuseDetails(m_CurveDataProvider)
        {
          Mlfb = fuse.Mlfb,
          OperatingClass = fuse.OperatingClass,
          RatedCurrent = fuse.RatedCurrent.As(Unit.Ampere),
          Size = fuse.Size,
          SupplyVoltage = fuse.SupplyVoltage.As(Unit.Volt),
          MountingType = fuse.MountingType,
          IdentificationIndicator = fuse.IdentificationIndicator
        };
      }

      return null;
    }

    /// <summary>
    /// OrderBy is deferred, so each enumeration sorts again. Because the sort uses the same
    /// comparer, when rows share an article number the lookups below return the preferred one.
    /// </summary>
    public IEnumerable<IecFusesTableElement> GetAllFuses()
    {
      return m_FusesTable.Value.OrderBy(e => e, m_SortingComparer);
    }

    /// <summary>
    /// The match is exact and case-sensitive against article numbers that ReadFusesTable has passed
    /// through Mlfb.Format. The argument must therefore already be in that format.
    /// </summary>
    public IecFusesTableElement? GetFuse(string mlfb)
    {
      return GetAllFuses().FirstOrDefault(r => r.Mlfb == mlfb);
    }

    /// <summary>
    /// Builds FuseDetails the same way SelectFuse does, except that Mlfb is the caller's string
    /// rather than the stored one.
    /// </summary>
    public IFuseDetails? GetFuseDetails(string mlfb)
    {
      IecFusesTableElement? fuse = GetAllFuses().FirstOrDefault(r => r.Mlfb == mlfb);

      if (fuse != null)
      {
        return new FuseDetails(m_CurveDataProvider)
        {
          Mlfb = mlfb,
          OperatingClass = fuse.OperatingClass,
          RatedCurrent = fuse.RatedCurrent.As(Unit.Ampere),
          Size = fuse.Size,
          SupplyVoltage = fuse.SupplyVoltage.As(Unit.Volt),
          MountingType = fuse.MountingType,
          IdentificationIndicator = fuse.IdentificationIndicator
        };
      }

      return null;
    }

    /// <summary>
    /// Reads every _3NA row whose MLFB neither ends in C nor starts with 3NX and maps each row by
    /// hand. It normalizes the article number with Mlfb.Format and keeps only gG rows with valid
    /// let-through energy and current curve names. The tripping curve names are not checked at this
    /// stage.
    /// </summary>
    private static IReadOnlyList<IecFusesTableElement> ReadFusesTable()
    {
      // Registers the PMD converters of the enum-valued columns as Dapper type handlers.
      PmdValueTypeHandler.AddSqlMapperForPmd(Fuse3NA.IndicatorDesign);
      PmdValueTypeHandler.AddSqlMapperForPmd(Fuse3NA.OperatingClass);
      PmdValueTypeHandler.AddSqlMapperForPmd(Fuse3NA.MountingType);

      List<IecFusesTableElement> fuses = [];

      // Each column alias equals an IecFusesTableElement property name, so the row dictionaries
      // below can be indexed with nameof.
      string selectQuery = $@"SELECT
                    MLFB as {nameof(IecFusesTableElement.Mlfb)},
                    {Fuse3NA.Size.Key} as {nameof(IecFusesTableElement.Size)},
                    {Fuse3NA.IndicatorDesign.Key} as {nameof(IecFusesTableElement.IdentificationIndicator)},
                    {Fuse3NA.MountingType.Key} as {nameof(IecFusesTableElement.MountingType)},
                    {Fuse3NA.OperatingClass.Key} as {nameof(IecFusesTableElement.OperatingClass)},
                    {Fuse3NA.VoltageAC.Key} as {nameof(IecFusesTableElement.SupplyVoltage)},
                    {Fuse3NA.LetThroughEnergyCurveFileName.Key} as {nameof(IecFusesTableElement.LetThroughEnergyCurveFileName)},
                    {Fuse3NA.LetThroughCurrentCurveFileName.Key} as {nameof(IecFusesTableElement.LetThroughCurrentCurveFileName)},
                    {Fuse3NA.TrippingCurveLowerToleranceCurveFileName.Key} as {nameof(IecFusesTableElement.TrippingCurveUtFileName)},
                    {Fuse3NA.TrippingCurveUpperToleranceCurveFileName.Key} as {nameof(IecFusesTableElement.TrippingCurveOtFileName)},
                    {Fuse3NA.RatedCurrent.Key} as {nameof(IecFusesTableElement.RatedCurrent)},
                    {Fuse3NA.AmbientTemperatureMin.Key} as {nameof(IecFusesTableElement.MinAmbientTemperature)},
                    {Fuse3NA.AmbientTemperatureMax.Key} as {nameof(IecFusesTableElement.MaxAmbientTemperature)}
                    FROM _3NA
                    WHERE MLFB NOT LIKE '%C' AND MLFB NOT LIKE '3NX%'";

      // The database and connection are disposed when the method returns. The Select is deferred,
      // so the rows are mapped inside the foreach while the connection is still open.
      using var database = new PmdDatabaseRelational();
      database.Initialize(DatabaseHelper.GetDBPath(), true);
      using var connection = database.GetTemporaryConnection();
      // Dapper parses a text column into an enum member by its name and never asks a registered type handler, so the
      // three enum columns, which hold the catalogue texts, go through their PMD converters here.
      var elements = connection.Query(selectQuery).Cast<IDictionary<string, object>>().Select(row => new IecFusesTableElement
      {
        Mlfb = row[nameof(IecFusesTableElement.Mlfb)]?.ToString(),
        Size = row[nameof(IecFusesTableElement.Size)]?.ToString(),
        IdentificationIndicator = (FuseIndicatorDesign)Fuse3NA.IndicatorDesign.ConvertStringToEnumHandler!(row[nameof(IecFusesTableElement.IdentificationIndicator)]?.ToString()),
        MountingType = (FuseMountingType)Fuse3NA.MountingType.ConvertStringToEnumHandler!(row[nameof(IecFusesTableElement.MountingType)]?.ToString()),
        OperatingClass = (FuseOperatingClass)Fuse3NA.OperatingClass.ConvertStringToEnumHandler!(row[nameof(IecFusesTableElement.OperatingClass)]?.ToString()),
        SupplyVoltage = Convert.ToInt32(row[nameof(IecFusesTableElement.SupplyVoltage)], CultureInfo.InvariantCulture),
        LetThroughEnergyCurveFileName = row[nameof(IecFusesTableElement.LetThroughEnergyCurveFileName)]?.ToString(),
        LetThroughCurrentCurveFileName = row[nameof(IecFusesTableElement.LetThroughCurrentCurveFileName)]?.ToString(),
        TrippingCurveUtFileName = row[nameof(IecFusesTableElement.TrippingCurveUtFileName)]?.ToString(),
        TrippingCurveOtFileName = row[nameof(IecFusesTableElement.TrippingCurveOtFileName)]?.ToString(),
        RatedCurrent = Convert.ToInt32(row[nameof(IecFusesTableElement.RatedCurrent)], CultureInfo.InvariantCulture),
        MinAmbientTemperature = Convert.ToInt32(row[nameof(IecFusesTableElement.MinAmbientTemperature)], CultureInfo.InvariantCulture),
        MaxAmbientTemperature = Convert.ToInt32(row[nameof(IecFusesTableElement.MaxAmbientTemperature)], CultureInfo.InvariantCulture),
      });

      foreach (IecFusesTableElement element in elements)
      {
        // Formats the article number before filtering, so every lookup by MLFB compares against
        // this normalized form.
        element.Mlfb = Mlfb.Format(element.Mlfb);
        if (m_SupportedOperationClasses.Contains(element.OperatingClass) && IsValidCurveFileName(element.LetThroughEnergyCurveFileName)
          && IsValidCurveFileName(element.LetThroughCurrentCurveFileName))
        {
          fuses.Add(element);
        }
      }

      return fuses;
    }

    /// <summary>
    /// All conditions must hold together: equal rated current, matching voltage, the same operating
    /// class, and an ambient temperature inside the row's inclusive minimum to maximum range.
    /// </summary>
    private static bool DoesFuseFit(IecFusesTableElement tableElement, int fuseRatedCurrent, int voltage,
      int ambientAirTemperature, FuseOperatingClass fuseOperatingClass)
    {
      // 1NX0 fuses support only 400V, but since Initial Values calculation always uses 500V for
      // 3NA fuses and this calculation is not visible to user, we should treat 500 and 400 voltage as the same
      return
        (tableElement.RatedCurrent == fuseRatedCurrent &&
         (tableElement.SupplyVoltage == voltage ||
          (tableElement.SupplyVoltage == 500 && voltage == 400)) &&
         tableElement.OperatingClass == fuseOperatingClass) &&
        (tableElement.MinAmbientTemperature <= ambientAirTemperature && ambientAirTemperature <= tableElement.MaxAmbientTemperature);
    }

    /// <summary>
    /// A null or empty name, or a name beginning with '#', marks a missing curve.
    /// </summary>
    private static bool IsValidCurveFileName(string fileName)
    {
      return !string.IsNullOrEmpty(fileName) && !fileName.StartsWith('#');
    }

    /// <summary>
    /// Custom type converter for PMDs, to handle conversion from database value object to required string type.
    /// </summary>
    public class PmdValueTypeHandler : SqlMapper.ITypeHandler
    {
      private readonly PmdDescr m_PmdDescr;

      /// <summary>
      /// Initializes a new instance of the <see cref="PmdValueTypeHandler"/> class.
      /// </summary>
      /// <param name="pmdDescr">The PMD for conversion to string</param>
      private PmdValueTypeHandler([NotNull] PmdDescr pmdDescr)
      {
        m_PmdDescr = pmdDescr;
      }

      /// <summary>
      /// Registers the handler for the runtime type of the PMD's enum template, so Dapper uses it
      /// for values mapped to that type. Registering again for the same type replaces the earlier
      /// handler.
      /// </summary>
      public static void AddSqlMapperForPmd([NotNull] PmdDescr pmdDescr)
      {
        if (pmdDescr == null)
        {
          throw new ArgumentNullException(nameof(pmdDescr));
        }

        SqlMapper.AddTypeHandler(pmdDescr.EnumTemplate.GetType(), new PmdValueTypeHandler(pmdDescr));
      }

      /// <summary>
      /// Converts the database value to the value type of the PMD.
      /// </summary>
      public object? Parse(Type destinationType, object value)
      {
        // Converts only enum-typed PMDs, through their string-to-enum handler, and returns any
        // other value unchanged.
        if (m_PmdDescr.Type == PmdValueType.PmdEnum)
        {
          return m_PmdDescr.ConvertStringToEnumHandler!(value?.ToString());
        }

        return value;
      }

      /// <summary>
      /// Writing parameters throws, so this handler serves only for reading query results.
      /// </summary>
      public void SetValue(IDbDataParameter parameter, object value)
      {
        throw new NotSupportedException();
      }
    }
  }

  /// <summary>
  /// One row of the fuse catalogue as mapped in ReadFusesTable. The selectors treat RatedCurrent as
  /// amperes and SupplyVoltage as volts when converting them to unit quantities.
  /// </summary>
  public class IecFusesTableElement
  {
    public string Mlfb { get; set; }
    public int RatedCurrent { get; set; }
    public FuseOperatingClass OperatingClass { get; set; }
    public int SupplyVoltage { get; set; }
    public int MinAmbientTemperature { get; set; }
    public int MaxAmbientTemperature { get; set; }
    public string Size { get; set; }
    public FuseIndicatorDesign IdentificationIndicator { get; set; }
    public string LetThroughEnergyCurveFileName { get; set; }
    public string LetThroughCurrentCurveFileName { get; set; }
    public string TrippingCurveUtFileName { get; set; }
    public string TrippingCurveOtFileName { get; set; }
    public FuseMountingType MountingType { get; set; }
  }
}
