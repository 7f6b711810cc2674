/*
 * Supplies cable-dimensioning curve data from a relational curve database, whose path is read once
 * at construction. Curves are found in one of two ways. By filename, the stored JSON is read and
 * placed into the let-through energy, let-through current or tripping slot that the filename
 * pattern selects. By protector order number, filename-to-JSON candidates are fetched, with a
 * retry without dashes for some prefixes. MatchHelper then picks the let-through curves, and
 * exact-or-fallback filters pick the tripping curves. A picked candidate is deserialized into
 * CurveData and must pass Verify before it fills a slot. Each lookup opens and disposes its own
 * database object, so the path is the only shared state.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CurveDataLib.Common;
using Siemens.Dalrilin.CurveDataLib.Database;
using Siemens.Dalrilin.CurveDataLib.Model;

namespace Siemens.Dalrilin.CPD.Common
{
    public class DalrilinSqlCurveDataProvider : ICurveDataProvider
    {
        /// <summary>
        /// Resolved once in the constructor and reused by every lookup, so a database moved after
        /// construction is not picked up.
        /// </summary>
        private readonly string m_DBPath;

        public DalrilinSqlCurveDataProvider()
        {
            m_DBPath = DatabaseHelper.GetDBPath();
        }

        public IEnumerable<string> GetAllCurveFileNames()
        {
            // The using declaration disposes the database when the method returns.
            using var db = new CurveDatabaseRelational();
            db.Initialize(m_DBPath);
            return db.ReadAllFilenames();
        }

        public CableDimensioningCurveDataArgs GetCurveData(string filename)
        {
            string curveFile;

            // The database is disposed before the JSON is parsed, so it is not held open while
            // parsing.
            using (var db = new CurveDatabaseRelational())
            {
                db.Initialize(m_DBPath);
                curveFile = db.ReadFile(filename);
            }

            // A missing or empty stored file yields null rather than an empty args object.
            if (string.IsNullOrEmpty(curveFile))
            {
                return null;
            }

            // Null when the content is not valid curve JSON; the slots below are still filled,
            // with Curve left null.
            var curve = CreateCurveDataObj(curveFile);

            // Each classifier tests the filename on its own, so a slot whose pattern does not
            // match stays null.
            var result = new CableDimensioningCurveDataArgs();
            InitLetThroughEnergyCurveArgs(result, filename, curve);
            InitLetThroughCurrentCurveArgs(result, filename, curve);
            InitTrippingCurvesArgs(result, filename, curve);

            return result;
        }

        public CableDimensioningCurveDataArgs GetCurveData(FeederDeviceConfiguration configuration, string voltage)
        {
            // A null configuration or a missing protector number yields null, while a protector
            // with no matching curves yields an empty args object.
            if (configuration?.ProtectorMlfb == null)
            {
                return null;
            }

            var curveArgs = new CableDimensioningCurveDataArgs();

            InitCurves(configuration, voltage, curveArgs);

            return curveArgs;
        }

        /// <summary>
        /// Same as the overload above, but only the curve families whose flags are set in curveType
        /// are loaded.
        /// </summary>
        public CableDimensioningCurveDataArgs GetCurveData(FeederDeviceConfiguration configuration, string voltage, CurveType curveType)
        {
            if (configuration?.ProtectorMlfb == null)
            {
                return null;
            }

            var curveArgs = new CableDimensioningCurveDataArgs();

            InitCurves(configuration, voltage, curveArgs, curveType);

            return curveArgs;
        }

        public CableDimensioningCurveDataArgs GetCurveData(string mlfb, string voltage)
        {
            // Builds a three-phase configuration holding only the protector number, so the
            // single-phase 400 V fallback never applies on this path.
            var configuration = new FeederDeviceConfiguration(isSinglePhaseLoad: false)
            {
                ProtectorMlfb = mlfb,
            };

            return GetCurveData(configuration, voltage);
        }

        private static void InitLetThroughEnergyCurveArgs(CableDimensioningCurveDataArgs curveArgs, string filename, CurveData curve)
        {
            if (CurvesFilenameMatchHelper.Is_Valid_DE_File(filename))
            {
                curveArgs.LetThroughEnergy = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.LetThroughEnergy
                };
            }
        }

        private static void InitLetThroughCurrentCurveArgs(CableDimensioningCurveDataArgs curveArgs, string filename, CurveData curve)
        {
            // These are separate ifs rather than else-ifs, so if more than one voltage pattern
            // matched, the last match wins (690 V over 500 V over 400 V), since each writes the
            // same property.
            if (CurvesFilenameMatchHelper.Is_Valid_DS_400V_File(filename))
            {
                curveArgs.LetThroughCurrent = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.LetThroughCurrent400V
                };
            }

            if (CurvesFilenameMatchHelper.Is_Valid_DS_500V_File(filename))
            {
                curveArgs.LetThroughCurrent = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.LetThroughCurrent500V
                };
            }

            if (CurvesFilenameMatchHelper.Is_Valid_DS_690V_File(filename))
            {
                curveArgs.LetThroughCurrent = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.LetThroughCurrent690V
                };
            }
        }

        /// <summary>
        /// The uT and oT chains are independent, so one filename can fill both slots. Within each
        /// chain the first match wins, with the plain AK pattern tested before the fused 400, 500
        /// and 690 V patterns.
        /// </summary>
        private static void InitTrippingCurvesArgs(CableDimensioningCurveDataArgs curveArgs, string filename, CurveData curve)
        {
            if (CurvesFilenameMatchHelper.Is_Valid_AK_uT_File(filename))
            {
                curveArgs.Tripping_uT = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.Tripping_uT
                };
            }
            else if (CurvesFilenameMatchHelper.Is_Valid_Fused_400_AK_uT_File(filename))
            {
                curveArgs.Tripping_uT = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.Tripping_Fused_uT_400V
                };
            }
            else if (CurvesFilenameMatchHelper.Is_Valid_Fused_500_AK_uT_File(filename))
            {
                curveArgs.Tripping_uT = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.Tripping_Fused_uT_500V
                };
            }
            else if (CurvesFilenameMatchHelper.Is_Valid_Fused_690_AK_uT_File(filename))
            {
                curveArgs.Tripping_uT = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.Tripping_Fused_uT_690V
                };
            }

            if (CurvesFilenameMatchHelper.Is_Valid_AK_oT_File(filename))
            {
                curveArgs.Tripping_oT = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.Tripping_oT
                };
            }
            else if (CurvesFilenameMatchHelper.Is_Valid_Fused_400_AK_oT_File(filename))
            {
                curveArgs.Tripping_oT = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.Tripping_Fused_oT_400V
                };
            }
            else if (CurvesFilenameMatchHelper.Is_Valid_Fused_500_AK_oT_File(filename))
            {
                curveArgs.Tripping_oT = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.Tripping_Fused_oT_500V
                };
            }
            else if (CurvesFilenameMatchHelper.Is_Valid_Fused_690_AK_oT_File(filename))
            {
                curveArgs.Tripping_oT = new CurveDataArgs
                {
                    Filename = filename,
                    Curve = curve,
                    Type = CurveType.Tripping_Fused_oT_690V
                };
            }
        }



        /// <summary>
        /// Does not throw; on a deserialization failure the model is null and the exception message
        /// is returned instead.
        /// </summary>
        private static void TryReadFromJsonString(string str, out CurveFileModel? model, [AllowNull] out string exceptionMessage)
        {
            exceptionMessage = null;

            try
            {
                model = JsonSerializer.Deserialize<CurveFileModel>(str);
            }
            catch (Exception ex)
            {
                model = null;
                exceptionMessage = ex.Message;
            }
        }

        /// <summary>
        /// A null model gives a null CurveData, which callers test before calling Verify.
        /// </summary>
        private static CurveData InitCurveData(CurveFileModel? model)
        {
            CurveData result = null;

            if (model != null)
            {
                result = new CurveData();
                result.Init(model);
            }

            return result;
        }


        /// <summary>
        /// Loads a family only if curveType carries one of its flags. For example, LetThroughEnergy
        /// | Tripping_uT loads the DE curve and both tripping slots but skips DS.
        /// </summary>
        private void InitCurves(FeederDeviceConfiguration configuration, string voltage, CableDimensioningCurveDataArgs curveArgs, CurveType curveType)
        {
            IReadOnlyDictionary<string, string> matchingCurveFileNames = FetchPossibleFileNamesFromDatabase(configuration.ProtectorMlfb);
            // The dash-free retry runs only when the first lookup found nothing and the protector
            // starts with one of the listed prefixes.
            if (matchingCurveFileNames.IsEmpty() && FilterMlfbForDashRemoval(configuration))
            {
                // Only the lookup key loses its dashes; the configuration keeps the original
                // number, and Verify accepts both forms.
                string mlfbDashRemoved = configuration.ProtectorMlfb.Replace("-", "", StringComparison.InvariantCulture);
                matchingCurveFileNames = FetchPossibleFileNamesFromDatabase(mlfbDashRemoved);
            }


            if (IsAnyLetthroughEnergyCurveType(curveType))
            {
                InitLetThroughEnergyCurve(configuration, voltage, curveArgs, matchingCurveFileNames);
            }

            if (IsAnyDSCurveType(curveType))
            {
                InitLetThroughCurrentCurve(configuration, voltage, curveArgs, matchingCurveFileNames);
            }

            if (IsAnyTrippingCurveType(curveType))
            {
                InitTrippingCurves(configuration, curveArgs, matchingCurveFileNames);
            }
        }

        /// <summary>
        /// Unfiltered variant: all three curve families are attempted against the same candidate
        /// set.
        /// </summary>
        private void InitCurves(FeederDeviceConfiguration configuration, string voltage, CableDimensioningCurveDataArgs curveArgs)
        {
            IReadOnlyDictionary<string, string> matchingCurveFileNames = FetchPossibleFileNamesFromDatabase(configuration.ProtectorMlfb);
            if (matchingCurveFileNames.IsEmpty() && FilterMlfbForDashRemoval(configuration))
            {
                string mlfbDashRemoved = configuration.ProtectorMlfb.Replace("-", "", StringComparison.InvariantCulture);
                matchingCurveFileNames = FetchPossibleFileNamesFromDatabase(mlfbDashRemoved);
            }

            InitLetThroughEnergyCurve(configuration, voltage, curveArgs, matchingCurveFileNames);
            InitLetThroughCurrentCurve(configuration, voltage, curveArgs, matchingCurveFileNames);
            InitTrippingCurves(configuration, curveArgs, matchingCurveFileNames);
        }

        private static bool FilterMlfbForDashRemoval(FeederDeviceConfiguration configuration)
        {
            // Only protector numbers with these four prefixes get the dash-free retry.
            return configuration.ProtectorMlfb.StartsWith("5SY", StringComparison.InvariantCulture) || 
                configuration.ProtectorMlfb.StartsWith("3NA", StringComparison.InvariantCulture) ||
                configuration.ProtectorMlfb.StartsWith("5SV", StringComparison.InvariantCulture) || 
                configuration.ProtectorMlfb.StartsWith("5SU", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Unlike the current and tripping loaders, this passes the dictionary to MatchHelper
        /// without first checking it for null or emptiness.
        /// </summary>
        private static void InitLetThroughEnergyCurve(FeederDeviceConfiguration configuration, string origVoltage, CableDimensioningCurveDataArgs curveArgs, IReadOnlyDictionary<string, string> filenames)
        {
            // Single-phase loads are matched against the "400" voltage whatever voltage was
            // requested.
            string voltage = CheckForSinglePhaseVoltageFallback(configuration, origVoltage);

            var matchingDEFilenames = MatchHelper.GetPossibleMatches(configuration, filenames, voltage, CurvesFilenameMatchHelper.CurveType_DE);

            CurveFileCombinationModel bestMatch = MatchHelper.GetBestMatch(configuration, matchingDEFilenames);

            if (bestMatch != null)
            {
                // The JSON comes from the chosen candidate; Verify then checks that its header
                // names this file and this protector.
                var curveData = CreateCurveDataObj(bestMatch.JSON);

                if (curveData != null && Verify(curveData, bestMatch))
                {
                    curveArgs.LetThroughEnergy = new CurveDataArgs()
                    {
                        Filename = bestMatch.FileName,
                        Curve = curveData,
                        Type = CurveType.LetThroughEnergy
                    };
                }
            }
        }

        private static void InitLetThroughCurrentCurve(FeederDeviceConfiguration configuration, string origVoltage, CableDimensioningCurveDataArgs curveArgs, IReadOnlyDictionary<string, string> filenames)
        {
            // An empty or null candidate set leaves LetThroughCurrent unset.
            if (filenames != null && filenames.Any())
            {
                string voltage = CheckForSinglePhaseVoltageFallback(configuration, origVoltage);

                // The candidate map holds every curve family for the protector, so it is narrowed
                // to DS filenames before voltage matching.
                IReadOnlyDictionary<string, string> filteredDSCurves = filenames.Where(match => CurvesFilenameMatchHelper.Is_Valid_DS_File(match.Key)).ToDictionary(pair => pair.Key, pair => pair.Value);

                var matchingDSFilenames = MatchHelper.GetPossibleMatches(configuration, filteredDSCurves, voltage, CurvesFilenameMatchHelper.CurveType_DS);

                CurveFileCombinationModel bestMatch = MatchHelper.GetBestMatch(configuration, matchingDSFilenames);

                if (bestMatch != null)
                {
                    var curveData = CreateCurveDataObj(bestMatch.JSON);

                    if (curveData != null && Verify(curveData, bestMatch))
                    {
                        // The filename is classified again so the 400, 500 or 690 V type lands in
                        // the LetThroughCurrent slot.
                        InitLetThroughCurrentCurveArgs(curveArgs, bestMatch.FileName, curveData);
                    }
                }
            }
        }

        /// <summary>
        /// Tripping curves are not ranked by MatchHelper. The files are filtered by the
        /// configuration's limiter and contactor state, falling back to protector-only files, and
        /// at most two files (the uT and oT pair) are accepted.
        /// </summary>
        private static void InitTrippingCurves(FeederDeviceConfiguration configuration, CableDimensioningCurveDataArgs curveArgs, IReadOnlyDictionary<string, string> filenames)
        {
            if (filenames != null && filenames.Any())
            {
                var filteredAKCurves = filenames.Where(match => CurvesFilenameMatchHelper.Is_Any_AK_File(match.Key));

                // First try to find exact match to protector mlfb config.
                var exactMatchCurves = Filter_For_Exact_Match(configuration, filteredAKCurves);

                // If no exact match, then fallback to protector dev only curve.
                if (!exactMatchCurves.Any())
                {
                    // Used when no file fits the configured limiter and contactor combination,
                    // including states the switch does not handle.
                    exactMatchCurves = Filter_Fallback_To_ProtDev_Only(filteredAKCurves);
                }

                // With three or more candidates the error is logged and neither tripping slot is
                // set, not even a partial pair.
                if (exactMatchCurves.Count() > 2)
                {
                    Logger.CPDLogger.Error("Tripping curve files are not complete for " + configuration.ProtectorMlfb);
                    return;
                }

                foreach (var pair in exactMatchCurves)
                {
                    var curveData = CreateCurveDataObj(pair.Value);

                    // The combination is built only so Verify can compare the filename and
                    // protector; its JSON is not needed here.
                    var combi = new CurveFileCombinationModel()
                    {
                        FileName = pair.Key,
                        Configuration = configuration
                    };

                    if (curveData != null && Verify(curveData, combi))
                    {
                        InitTrippingCurvesArgs(curveArgs, pair.Key, curveData);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps files that name neither a limiter nor a contactor, whatever the configuration's
        /// state is.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> Filter_Fallback_To_ProtDev_Only(IEnumerable<KeyValuePair<string, string>> curves)
        {
            return curves.Where(match => !CurvesFilenameMatchHelper.HasLimiter(match.Key) && !CurvesFilenameMatchHelper.HasContactor(match.Key));
        }

        private static IEnumerable<KeyValuePair<string, string>> Filter_For_Exact_Match(FeederDeviceConfiguration configuration, IEnumerable<KeyValuePair<string, string>> curves)
        {
            // Each state requires the filename to match the configured limiter and contactor, or
            // to name none where the device is absent. An unlisted state gives an empty sequence,
            // which triggers the fallback.
            switch (configuration.State)
            {
                case FeederDeviceConfigurationStates.WithLimiterAndContactor:
                    return curves.Where(match => CurvesFilenameMatchHelper.IsMatchWithContactor(match.Key, configuration.ContactorMlfb)
                                                 && CurvesFilenameMatchHelper.IsMatchWithLimiter(match.Key, configuration.LimiterMlfb));
                case FeederDeviceConfigurationStates.WithoutLimiterAndContactor:
                    return curves.Where(match => CurvesFilenameMatchHelper.HasContactor(match.Key) == false
                                                 && CurvesFilenameMatchHelper.HasLimiter(match.Key) == false);

                case FeederDeviceConfigurationStates.WithLimiterWithoutContactor:
                    return curves.Where(match =>
                        CurvesFilenameMatchHelper.IsMatchWithLimiter(match.Key, configuration.LimiterMlfb)
                        && CurvesFilenameMatchHelper.HasContactor(match.Key) == false);

                case FeederDeviceConfigurationStates.WithContactorWithoutLimiter:
                    return curves.Where(match =>
                        CurvesFilenameMatchHelper.IsMatchWithContactor(match.Key, configuration.ContactorMlfb)
                        && CurvesFilenameMatchHelper.HasLimiter(match.Key) == false);
                default:
                    return [];
            }
        }

        /// <summary>
        /// Returns a map from curve filename to its stored JSON content, keyed for pattern tests
        /// and valued for CreateCurveDataObj.
        /// </summary>
        private IReadOnlyDictionary<string, string> FetchPossibleFileNamesFromDatabase(string protector)
        {
            var db = new CurveDatabaseRelational();
            db.Initialize(m_DBPath);
            IReadOnlyDictionary<string, string> result = db.ReadFileNames(protector);
            db.Dispose();

            return result;
        }

        /// <summary>
        /// Returns null when the content cannot be deserialized as a curve file model.
        /// </summary>
        private static CurveData CreateCurveDataObj(string file)
        {
            TryReadFromJsonString(file, out var fileModel, out string exceptionMsg); // allowed to fail. File might be actually something else.

            return InitCurveData(fileModel);
        }

        /// <summary>
        /// Both checks must pass. The header filename must equal the selected file exactly, and the
        /// header breaker number must equal the protector as given or with dashes removed. For
        /// example, a header "5SY6116" is accepted for a protector "5SY6-116".
        /// </summary>
        private static bool Verify(CurveData curve, CurveFileCombinationModel combi)
        {
            // prevent that filenames do not match (which can happen accidentally through the database design)
            if (curve.Model.Header.FileName != combi.FileName)
            {
                return false;
            }

            // prevent that mlfb does not match (which can happen accidentally through the database design)
            if (curve.Model.Header.Mlfb_CircuitBreaker == combi.Configuration.ProtectorMlfb ||
                curve.Model.Header.Mlfb_CircuitBreaker == combi.Configuration.ProtectorMlfb.Replace("-", "", StringComparison.InvariantCulture))
            {
                return true;
            }

            return false;
        }

        private static bool IsAnyLetthroughEnergyCurveType(CurveType curveType)
        {
            // HasFlag is true when every bit of LetThroughEnergy is set in curveType.
            return curveType.HasFlag(CurveType.LetThroughEnergy);
        }

        private static bool IsAnyTrippingCurveType(CurveType curveType)
        {
            // Any single tripping flag loads both the uT and oT slots, because InitTrippingCurves
            // fills whatever matching files it finds.
            return curveType.HasFlag(CurveType.Tripping_oT) ||
            curveType.HasFlag(CurveType.Tripping_Fused_oT_400V) ||
            curveType.HasFlag(CurveType.Tripping_Fused_oT_500V) ||
            curveType.HasFlag(CurveType.Tripping_Fused_oT_690V) ||
            curveType.HasFlag(CurveType.Tripping_uT) ||
            curveType.HasFlag(CurveType.Tripping_Fused_uT_400V) ||
            curveType.HasFlag(CurveType.Tripping_Fused_uT_500V) ||
            curveType.HasFlag(CurveType.Tripping_Fused_uT_690V);
        }

        private static bool IsAnyDSCurveType(CurveType curveType)
        {
            // Any one voltage flag loads the DS curve; the voltage used still comes from the
            // voltage argument, not from the flag.
            return curveType.HasFlag(CurveType.LetThroughCurrent400V) ||
            curveType.HasFlag(CurveType.LetThroughCurrent500V) ||
            curveType.HasFlag(CurveType.LetThroughCurrent690V);
        }

        private static string CheckForSinglePhaseVoltageFallback(FeederDeviceConfiguration configuration, string origVoltage)
        {
            // Serves both the DE and DS loaders, although the debug message names only the energy
            // curve.
            string voltage = origVoltage;

            if (configuration.IsSinglePhaseLoad)
            {
                Logger.CPDLogger.Debug("Calculate:   use Singlephase voltage for LetThroughEnergyCurve CurveData (400V)");
                voltage = "400";
            }

            return voltage;
        }
    }
}
