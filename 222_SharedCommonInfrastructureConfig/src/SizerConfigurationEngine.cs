/*
 * Turns order numbers (primary, base type and quantified secondaries), a context and a culture
 * into an evaluated configuration, using definitions loaded once at construction. Each public
 * entry point builds an InputConfigData for its ConfigFunction and runs EvaluateConfiguration.
 * That pipeline finds the definition by series id and base type, validates secondaries, and parses
 * the primary number with keep-config merging and a Start fallback. It then parses secondaries,
 * evaluates options in the definition's evaluation order and lets extensions post-process. A
 * ConfigErrorException in that pipeline becomes an error status rather than propagating, and the
 * result is converted and logged on entry and exit.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.DataObject;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Exception;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Extension;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Shared.Common.Infrastructure.ConfigurationEngine.Implementation;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
//using Shared.Common.Infrastructure.ConfigurationEngine.Model;
using Shared.Common.Infrastructure.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Shared.Common.Infrastructure.ConfigurationEngine
{
    /// <summary>
    /// Implements IConfigurator. Every call creates its own input and actual-config objects, so
    /// evaluation state is not carried between calls. What persists is the loaded data handler, the
    /// keep-config tables, Logger and FeatureToggles, and none of these is written by the shown
    /// methods after construction.
    /// </summary>
    public class SizerConfigurationEngine : IConfigurator, IDisposable
    {
        #region members

        /// <summary>
        /// Filled by Load in the constructor. SearchConfigEngineData searches its Data sequence by
        /// series id and base-type pattern, and ValidateSecondaryOrderNumbers searches it by the
        /// primary order number; the first takes the first match in the handler's order, the second
        /// takes all matches.
        /// </summary>
        private readonly ConfigEngineDataHandler _dataHandler;

        /// <summary>
        /// All primary orderNumbers which keepConfig should support
        /// </summary>
        private readonly int[] _keepConfigSupportedSeries =
        [
            309,        //SIMOTION P320-4 S (LINE)
            2000320,    //S7-320 CPU PC-BASED B6
            2001615,    //SIMATIC IPC1000 RU
            63000,      //SINAMICS G120
            63001,      //SINAMICS G120
            63300,      //SINAMICS G120P - Ex(i)
            63900,      //SINAMICS G120X
            64000,      //SINAMICS G120P Cabinet Modules
            64010,      //G120P-L
            64500,      //SINAMICS G120PC - Ex(i)
            64510,      //G120PC-L
            65000,      //SINAMICS S120-S150
            700,        //S7 - 200 CPU
            701,        //S7-200 CPU F
            710,        //S7-1200
            750,        //S7-1513
            751,        //S7-1513F
            752,        //S7-1516PRO
            720,        //S7-300
            721,        //S7-300
            761,        //S7-400
            90000,      //SINUMERIK 808D ADVANCED V24.04
            90001,      //SINUMERIK 808D ADVANCED V24.08
            90010,      //SINUMERIK 828D
            90011,      //SINUMERIK 828D
            90012,      //SINUMERIK 828D-V6
            90018,      //SINUMERIK ONE MT1620 PPU
            90019,      //SINUMERIK ONE MT1620 TE(X)
            90020       //SINUMERIK ONE NC01
        ];

        /// <summary>
        /// Additional orderNumber pairs which are supported for keepConfig, e.g. S7-1200 PLC and MDP
        /// </summary>
        private readonly IReadOnlyList<string[]> _keepConfigBetweenProducts = new List<string[]>
        {
            new[] { "6SL30401MA0", "6ES7615" }, // MSD Module and PLC Base Type
            new[] { "6SL3", "6SL5"}             // MSD Module and ON Product
        };

        /// <summary>
        /// Set by the first Dispose(bool) call; later calls see it and skip the body.
        /// </summary>
        private bool _disposedValue;

        /// <summary>
        /// Choice id that counts as the default when a choice's IsDefault is false. Ids are
        /// lower-cased with the current culture before the ordinal Equals, so "Default" and
        /// "DEFAULT" also match.
        /// </summary>
        private readonly string _default = "default";

        #endregion


        #region public methods

        /// <summary>
        /// Reads data from a ConfigEngineData folder beside this assembly. If GetDirectoryName
        /// returns null, the empty fallback makes the path the relative "ConfigEngineData",
        /// resolved against the current working directory.
        /// </summary>
        public SizerConfigurationEngine(ISizerLogging logger, IDictionary<string, bool> featureToggles)
            : this(logger, Path.Combine(Path.GetDirectoryName(typeof(SizerConfigurationEngine).Assembly.Location) ?? String.Empty, "ConfigEngineData"))
        {
            // Assigned only after the chained constructor has loaded the data, so loading cannot
            // depend on it. Instances made with the path constructor keep FeatureToggles null.
            FeatureToggles = featureToggles;
        }

        /// <summary>
        /// Loading happens eagerly here, before any configuration call. The schema is expected at
        /// Xsd/ConfigEngineData.xsd under the given data path.
        /// </summary>
        public SizerConfigurationEngine(ISizerLogging logger, string configEngineDataPath)
        {
            // Checked first, so a missing logger fails before any file is touched; the same
            // instance is then handed to the data handler.
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            var configEngineDatasSchemePath = Path.Combine(configEngineDataPath, "Xsd", "ConfigEngineData.xsd");
            _dataHandler = new ConfigEngineDataHandler(Logger);
            _dataHandler.Load(configEngineDataPath, configEngineDatasSchemePath, failOnError: false);
        }

        public int CacheLimit { get; set; }

        /// <summary>
        /// Read by LogInfoMessage, which asks it for a named logger on every call.
        /// </summary>
        public ISizerLogging Logger { get; }

        public IDictionary<string, bool> FeatureToggles { get; }

        /// <summary>
        /// Start is the lenient function. Secondary numbers that match no definition are tolerated,
        /// and a primary number that fails to parse falls back to the base type or a built default.
        /// Top-level options without a selection take their default instead of being emptied.
        /// </summary>
        public IConfiguration StartConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
        {
            LogInfoMessage(begin: true, methodName: nameof(StartConfiguration), state: null, orderNumbers: orderNumbers, context: configContext, consequence: null);
            // Cancellation is checked before any work and again throughout evaluation.
            // OperationCanceledException is not caught by EvaluateConfiguration, so it reaches the
            // caller.
            cancellationToken.ThrowIfCancellationRequested();
            var inputConfig = new InputConfigData(ConfigFunction.Start, orderNumbers, configContext, cultureInfo, cancellationToken: cancellationToken);
            // Configuration errors come back inside the returned object's status rather than as
            // exceptions.
            var actualConfig = EvaluateConfiguration(cultureInfo, inputConfig);
            // Texts are translated with the helper that belongs to this input.
            var ret = actualConfig.ConvertToConfiguration(inputConfig.TranslationHelper);
            // The end entry logs the resulting order numbers and consequences. ConfigDef is null
            // on an error result, hence the null-conditional on the config id.
            LogInfoMessage(begin: false, methodName: nameof(StartConfiguration), state: ret.ResultStatus, orderNumbers: ret.OrderNumbers, context: null, consequence: ret.ConfigConsequence, configId: actualConfig.ConfigDef?.Id);

            return ret;
        }

        /// <summary>
        /// The affected option and its new value travel in the input. In EvaluateSelectableOption,
        /// the option whose id equals AffectedOption.OptionId takes ChangedValue instead of the
        /// value parsed from the order number.
        /// </summary>
        public IConfiguration ChangeConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, IOption affectedOption, IOptionValue changedValue, CancellationToken cancellationToken)
        {
            LogInfoMessage(begin: true, methodName: nameof(ChangeConfiguration), state: null, orderNumbers: orderNumbers, context: configContext, consequence: null, option: affectedOption, value: changedValue);
            cancellationToken.ThrowIfCancellationRequested();
            var inputConfig = new InputConfigData(ConfigFunction.Change, orderNumbers, configContext, cultureInfo, affectedOption, changedValue, cancellationToken);
            var actualConfig = EvaluateConfiguration(cultureInfo, inputConfig);
            var ret = actualConfig.ConvertToConfiguration(inputConfig.TranslationHelper);
            LogInfoMessage(begin: false, methodName: nameof(ChangeConfiguration), state: ret.ResultStatus, orderNumbers: ret.OrderNumbers, context: null, consequence: ret.ConfigConsequence, configId: actualConfig.ConfigDef?.Id);

            return ret;
        }

        /// <summary>
        /// Evaluates with ConfigFunction.Get, which marks the order numbers non-editable and
        /// rejects secondary numbers that no definition accepts.
        /// </summary>
        public IConfiguration GetConfiguration(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
        {
            LogInfoMessage(begin: true, methodName: nameof(GetConfiguration), state: null, orderNumbers: orderNumbers, context: configContext, consequence: null);
            cancellationToken.ThrowIfCancellationRequested();
            var inputConfig = new InputConfigData(ConfigFunction.Get, orderNumbers, configContext, cultureInfo, cancellationToken: cancellationToken);
            var actualConfig = EvaluateConfiguration(cultureInfo, inputConfig);
            var ret = actualConfig.ConvertToConfiguration(inputConfig.TranslationHelper);
            LogInfoMessage(begin: false, methodName: nameof(GetConfiguration), state: ret.ResultStatus, orderNumbers: ret.OrderNumbers, context: null, consequence: ret.ConfigConsequence, configId: actualConfig.ConfigDef?.Id);

            return ret;
        }

        /// <summary>
        /// Runs the same Get evaluation as GetConfiguration but converts only to a status, so the
        /// end log entry carries no order numbers.
        /// </summary>
        public IConfigurationStatus GetStatus(IOrderNumbers orderNumbers, IConfigContext configContext, CultureInfo cultureInfo, CancellationToken cancellationToken)
        {
            LogInfoMessage(begin: true, methodName: nameof(GetStatus), state: null, orderNumbers: orderNumbers, context: configContext, consequence: null);
            cancellationToken.ThrowIfCancellationRequested();
            var inputConfig = new InputConfigData(ConfigFunction.Get, orderNumbers, configContext, cultureInfo, cancellationToken: cancellationToken);
            var actualConfig = EvaluateConfiguration(cultureInfo, inputConfig);
            var ret = actualConfig.ConvertToConfigurationStatus();
            LogInfoMessage(begin: false, methodName: nameof(GetStatus), state: ret.ResultStatus, orderNumbers: null, context: null, consequence: ret.ConfigurationConsequence, configId: actualConfig.ConfigDef?.Id);

            return ret;
        }

        #endregion


        #region private methods


        /// <summary>
        /// Returns null when the input has no order numbers, no series id, or no definition
        /// matches; EvaluateConfiguration turns null into Error_NoConfigFound. A definition matches
        /// when its SeriesIds contain the series id and its base-type pattern tolerantly matches
        /// the base-type order number.
        /// </summary>
        private IActualConfigData SearchConfigEngineData(IInputConfigData inputConfig, CultureInfo cultureInfo)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            if (inputConfig.OrderNumbers == null)
            {
                return null;
            }
            var seriesNumber = inputConfig.GetSeriesId();
            if (!seriesNumber.HasValue)
            {
                return null;
            }

            // FirstOrDefault makes the handler's load order decisive when several definitions
            // qualify for the same series and base type.
            var data = _dataHandler.Data.Where(x => x.SeriesIds.Contains(seriesNumber.Value))
                .FirstOrDefault(x => MatchConfigBaseTypeMlfbs(inputConfig.OrderNumbers.BaseTypeOrderNumber, x));

            // Only ConfigDef is set here. OrderNumbers is filled later by ParsePrimaryOrderNumber,
            // which must run before anything reads it.
            return data is null
                ? null
                : new ActualConfigData
                {
                    ConfigDef = data,
                };
        }

        /// <summary>
        /// Checks if a keepConfig configuration is possible, and changes the OrderNumber to the changed PrimaryOrderNumber.
        /// Only changes quantity are relevant for keepConfig. If no related quantities for the PrimaryOrderNumber are changed, then the Original orderNumber will be used
        /// </summary>
        /// <param name="actualConfig"></param>
        /// <param name="inputConfig"></param>
        /// <param name="productFamilyIsTheSame"></param>
        /// <param name="cultureInfo"></param>
        /// <param name="mergedOrderNumber"></param>
        /// <param name="newInputConfig"></param>
        /// <returns></returns>
        private bool TryKeepConfig(
            IActualConfigData actualConfig,
            IInputConfigData inputConfig,
            bool productFamilyIsTheSame,
            CultureInfo cultureInfo,
            out string mergedOrderNumber,
            out IInputConfigData newInputConfig)
        {
            // Defaults for the no-keep-config outcome: the primary number as given and the
            // unchanged input.
            mergedOrderNumber = inputConfig.OrderNumbers.PrimaryOrderNumber;
            newInputConfig = inputConfig;

            // On the same-family path only the merged number changes and the input is returned
            // unchanged, so the caller parses the merged number while the input still holds the
            // original primary. If the series id is not in the table, this returns false, but the
            // caller still parses mergedOrderNumber, which is then just the original primary
            // number.
            if (productFamilyIsTheSame)
            {
                // Value relies on the series id found in SearchConfigEngineData; without one,
                // EvaluateConfiguration would have thrown before parsing started.
                if (_keepConfigSupportedSeries.Contains(inputConfig.GetSeriesId().Value))
                {
                    mergedOrderNumber = MlfbFormatter.MergePrimaryOrderNumberWithBaseType(
                        actualConfig,
                        inputConfig.OrderNumbers.PrimaryOrderNumber,
                        inputConfig.OrderNumbers.BaseTypeOrderNumber);

                    return true;
                }
            }

            // The cross-product path is taken only when families differ and both numbers contain a
            // member of the same pair in _keepConfigBetweenProducts.
            if (!productFamilyIsTheSame && IsKeepConfigSupportedBetweenProducts(inputConfig.OrderNumbers.BaseTypeOrderNumber, inputConfig.OrderNumbers.PrimaryOrderNumber))
            {
                mergedOrderNumber = MlfbFormatter.MergePrimaryOrderNumberWithBaseType(actualConfig, inputConfig.OrderNumbers.PrimaryOrderNumber, inputConfig.OrderNumbers.BaseTypeOrderNumber);
                // The new input replaces the primary number with the merged one and keeps every
                // other field. Later steps, including secondary validation, secondary parsing and
                // option evaluation, therefore see the merged number as primary.
                newInputConfig = new InputConfigData(
                    inputConfig.Function,
                    new OrderNumbers(mergedOrderNumber, inputConfig.OrderNumbers.SecondaryOrderNumbers, inputConfig.OrderNumbers.BaseTypeOrderNumber),
                    inputConfig.ConfigContext,
                    cultureInfo,
                    inputConfig.AffectedOption,
                    inputConfig.ChangedValue,
                    inputConfig.CancellationToken);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses an ordinal, case-sensitive substring search anywhere in each number, not only at
        /// the start. Both numbers must contain a member of the same pair; for example base type
        /// "6SL3..." with primary "6SL5..." matches the second pair. Either number may hold either
        /// member, so two numbers that both contain "6ES7615" also match.
        /// </summary>
        private bool IsKeepConfigSupportedBetweenProducts(string baseTypeOrderNumber, string primaryOrderNumber)
        {
            foreach (var keepConfigProductPair in _keepConfigBetweenProducts)
            {
                if (baseTypeOrderNumber.Contains(keepConfigProductPair[0]) || baseTypeOrderNumber.Contains(keepConfigProductPair[1]))
                {
                    if (primaryOrderNumber.Contains(keepConfigProductPair[0]) || primaryOrderNumber.Contains(keepConfigProductPair[1]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Decides which string becomes the primary order number data and stores it in
        /// actualConfig.OrderNumbers. Same-family or keep-config numbers are parsed as the merged
        /// number, and otherwise the base type is parsed. For Start a failed parse falls back to
        /// the base type or a built default; other functions fail with Error_NoConfigFound.
        /// </summary>
        private void ParsePrimaryOrderNumber(IInputConfigData inputConfig, IActualConfigData actualConfig, CultureInfo cultureInfo)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            //Check for new product order numbers
            var productFamilyIsTheSame = MlfbFormatter.CheckProductFamily(inputConfig.OrderNumbers.PrimaryOrderNumber, inputConfig.OrderNumbers.BaseTypeOrderNumber);
            // The out argument overwrites the inputConfig parameter, so on the cross-product path
            // every following line, including the series id lookup, uses the rebuilt input that
            // carries the merged primary number.
            var keepConfigSupportForOrderNumber = TryKeepConfig(actualConfig, inputConfig, productFamilyIsTheSame, cultureInfo, out var mergedOrderNumber, out inputConfig);

            // Keep-config never changes the base-type number, so this is the caller's base type on
            // every path.
            var orderNumberToParse = inputConfig.OrderNumbers.BaseTypeOrderNumber;

            IOrderNumberData parsedOrderNumber;
            // Example: same family but a series outside the keep-config table leaves
            // mergedOrderNumber equal to the original primary, so the primary number itself is
            // parsed here, not the base type.
            if (productFamilyIsTheSame || keepConfigSupportForOrderNumber)
            {
                // Primary order numbers are parsed with quantity 1 on every path in this method.
                parsedOrderNumber = ParseMlfb(actualConfig.ConfigDef.PrimaryOrderNumber, mergedOrderNumber, 1, inputConfig, actualConfig);
            }
            else
            {
                parsedOrderNumber = ParseMlfb(actualConfig.ConfigDef.PrimaryOrderNumber, orderNumberToParse, quantity: 1, inputConfig, actualConfig);
            }

            // A null parse means a required option found no matching choice or the matched parts
            // did not cover every digit.
            if (parsedOrderNumber is null)
            {
                //Set default OrderNumber if config function is start and no OrderNumber match the primary OrderNumber
                if (inputConfig.Function == ConfigFunction.Start)
                {
                    // On the else branch above, this repeats the failed base-type parse; on the
                    // merged branch it is the first try of the base type. Only when the base type
                    // also fails is a default assembled from the definition.
                    if (ParseMlfb(actualConfig.ConfigDef.PrimaryOrderNumber, orderNumberToParse, 1, inputConfig, actualConfig) == null)
                    {
                        orderNumberToParse = BuildDefaultBaseTypeOrderNumber(actualConfig.ConfigDef);
                    }
                    parsedOrderNumber = ParseMlfb(actualConfig.ConfigDef.PrimaryOrderNumber, orderNumberToParse, 1, inputConfig, actualConfig);
                    // The stored string is the base type or the built default, not the primary
                    // number that failed.
                    actualConfig.OrderNumbers = new OrderNumbersData(parsedOrderNumber, orderNumberToParse, actualConfig.ConfigDef, inputConfig.GetSeriesId().Value);

                    return;
                }

                // Change and Get do not fall back. The exception is caught in
                // EvaluateConfiguration and becomes an error status.
                throw new ConfigErrorException((inputConfig.TranslationHelper.GetErrorText("Error_NoConfigFound")));
            }
            // The base-type string is recorded alongside the parsed data even when the merged or
            // primary number was what parsed successfully.
            actualConfig.OrderNumbers = new OrderNumbersData(parsedOrderNumber, orderNumberToParse, actualConfig.ConfigDef, inputConfig.GetSeriesId().Value);
        }

        /// <summary>
        /// Builds a pattern with one segment per primary option, in definition order. Each segment
        /// is the value of the option's first default choice, or a single '.' when it has none.
        /// Example: options whose defaults are "AB" and "1", followed by one without a default,
        /// give "AB1.".
        /// </summary>
        private string BuildDefaultBaseTypeOrderNumber(ConfigEngineDataDef dataDef)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var opt in dataDef.PrimaryOrderNumber.Options)
            {
                var choice = opt.Choices.FirstOrDefault(x => x.IsDefault || x.Id.ToLower().Equals(_default));
                if (choice != null)
                {
                    sb.Append(choice.Value);
                }
                else
                {
                    sb.Append('.');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Adds parsed data for each secondary number to actualConfig.OrderNumbers, which
        /// ParsePrimaryOrderNumber must already have created. Numbers that match no additional
        /// definition or extension are skipped here; rejection, when it applies, happened earlier
        /// in ValidateSecondaryOrderNumbers.
        /// </summary>
        private void ParseSecondaryOrderNumbers(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            if (inputConfig.OrderNumbers.SecondaryOrderNumbers is not null)
            {
                foreach (var secondaryOrderNumber in inputConfig.OrderNumbers.SecondaryOrderNumbers)
                {
                    inputConfig.CancellationToken.ThrowIfCancellationRequested();
                    // Each additional definition is parsed twice, once to filter and once to
                    // project. A parse counts only if its rebuilt order number string equals the
                    // input exactly, and the first such definition wins. The query is lazy, so
                    // parsing stops at that first match.
                    var parsedOrderNumber = actualConfig.ConfigDef.AdditionalOrderNumbers
                        .Where(x => ParseMlfb(x, secondaryOrderNumber.OrderNumber, secondaryOrderNumber.Quantity, inputConfig, actualConfig) != null)
                        .Select(x => ParseMlfb(x, secondaryOrderNumber.OrderNumber, secondaryOrderNumber.Quantity, inputConfig, actualConfig))
                        .FirstOrDefault(x => x.ConvertToOrderNumber().OrderNumber.Equals(secondaryOrderNumber.OrderNumber));

                    //Extensions may use IActualConfigData.OrderNumbers, so they must be evaluated after SecondaryOrderNumbers are set.
                    var parsedExtensionOrderNumber = actualConfig.ConfigDef.Extensions
                        .Where(x => x.ParseSecondaryOrderNumber(inputConfig, actualConfig, secondaryOrderNumber) != null)
                        .Select(x => x.ParseSecondaryOrderNumber(inputConfig, actualConfig, secondaryOrderNumber))
                        .FirstOrDefault(x => x.ConvertToOrderNumber().OrderNumber.Equals(secondaryOrderNumber.OrderNumber));

                    // When both a definition and an extension parse the number, both results are
                    // passed to SetOrderNumber, the extension's last.
                    if (parsedOrderNumber is not null)
                    {
                        actualConfig.OrderNumbers.SetOrderNumber(parsedOrderNumber);
                    }
                    if (parsedExtensionOrderNumber is not null)
                    {
                        actualConfig.OrderNumbers.SetOrderNumber(parsedExtensionOrderNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Validation counterpart to ParseMlfb, used by ValidateSecondaryOrderNumbers. It returns
        /// true as soon as any option check reports a complete match, whereas ParseMlfb treats a
        /// true from ParseOption as failure. Otherwise it applies the same non-empty and
        /// full-length test.
        /// </summary>
        private bool CheckSecondaryMlfb(OrderNumberDef orderNumberDef, string orderNumber, int quantity, IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            if (orderNumber == null)
            {
                return false;
            }

            var orderNumberData = new OrderNumberData(orderNumberDef, quantity);
            var parsedMlfb = new MlfbFormatter(orderNumber);
            var currentPosition = 0;

            foreach (var optionDef in orderNumberDef.Options)
            {
                inputConfig.CancellationToken.ThrowIfCancellationRequested();
                if (CheckOption(optionDef, parsedMlfb, orderNumberData, ref currentPosition, inputConfig, actualConfig))
                {
                    return true;
                }
            }

            return !orderNumberData.IsEmpty() && orderNumberData.DigitsLength() == parsedMlfb.Digits.Length;
        }


        /// <summary>
        /// Returns true when this option alone confirms the number. RadioBox options test only the
        /// first enabled choice, and digit options try every choice including those of Parent
        /// sub-options. Short options succeed when a non-empty choice value is among the short
        /// options or equals all digits and the option has no sub-options. Matching moves
        /// currentPosition, which is shared with the caller and with sub-options.
        /// </summary>
        private bool CheckOption(OptionDef optionDef, MlfbFormatter parsedMlfb, IOrderNumberData orderNumberData, ref int currentPosition, IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            var foundDigits = false;
            if (optionDef.RenderType == RenderType.RadioBox)
            {
                var choiceDef = GetEnabledChoices(inputConfig, actualConfig, optionDef).FirstOrDefault();

                if (CheckMlfbPart(optionDef, choiceDef, parsedMlfb, ref currentPosition))
                {
                    // Conditions?.Count < 1 is false when Conditions is null, because a lifted
                    // comparison with null yields false; only an existing empty list returns true.
                    if (optionDef.Conditions?.Count < 1)
                    {
                        return true;
                    }
                }
            }
            else
            {
                switch (optionDef.Output)
                {
                    case OutputType.Digit or OutputType.DigitWithQuantity:
                        foreach (var choiceDef in EnumerateChoices(optionDef))
                        {
                            if (CheckMlfbPart(optionDef, choiceDef, parsedMlfb, ref currentPosition))
                            {
                                foundDigits = true;
                                break;
                            }
                        }
                        if (orderNumberData.GetArticlePart(optionDef) == null)
                        {
                            if (optionDef.Conditions?.Count < 1)
                            {
                                return true;
                            }
                        }
                        break;
                    case OutputType.ShortOption:
                        if (EnumerateChoices(optionDef).Where(x => !string.IsNullOrEmpty(x.Value)).Any(x => parsedMlfb.ShortOptions.Contains(x.Value) || parsedMlfb.Digits.Equals(x.Value)) && optionDef.SubOptions.Count == 0)
                        {
                            return true;
                        }
                        break;
                }
            }

            // Starts true only when the number has no short options. Each non-Parent sub-option is
            // checked in turn against the shared position; the first true wins, and otherwise the
            // flag ends as the last sub-option's result.
            var isSubOptionFinished = parsedMlfb.ShortOptions.Count == 0;
            foreach (var subOption in optionDef.SubOptions.Where(a => a.Output != OutputType.Parent))
            {
                inputConfig.CancellationToken.ThrowIfCancellationRequested();
                isSubOptionFinished = CheckOption(subOption, parsedMlfb, orderNumberData, ref currentPosition, inputConfig, actualConfig);
                if (isSubOptionFinished)
                {
                    return true;
                }
            }

            // Example: a digit option that matched, has no sub-options and belongs to a number
            // without short options returns true. The same option with one sub-option that does
            // not confirm returns false.
            return foundDigits && isSubOptionFinished;
        }

        /// <summary>
        /// Matching-only twin of ParseMlfbPart: it advances currentPosition on a match but records
        /// nothing.
        /// </summary>
        private bool CheckMlfbPart(OptionDef optionDef, ChoiceDef choiceDef, MlfbFormatter parsedMlfb, ref int currentPosition)
        {
            if (string.IsNullOrEmpty(choiceDef?.Value))
            {
                return false;
            }

            // The bounds check keeps Substring in range; a choice longer than the remaining digits
            // simply fails.
            if ((currentPosition + choiceDef.Value.Length) <= parsedMlfb.Digits.Length)
            {
                var orderNumberPart = parsedMlfb.Digits.Substring(currentPosition, choiceDef.Value.Length);

                // Primary-number choices may contain '.' wildcards and are merged; other choices
                // must equal the slice exactly.
                if (optionDef.OrderNumber.IsPrimary)
                {
                    var filledInMlfb = MatchAndMergePrimaryOrderNumber(orderNumberPart, choiceDef.Value);
                    if (!string.IsNullOrEmpty(filledInMlfb))
                    {
                        var orderNumberPartWithoutDot = orderNumberPart;
                        // The merged string has the slice's length whenever it is not null, so
                        // RadioBox and other options advance by the same amount here.
                        if (optionDef.RenderType == RenderType.RadioBox)
                        {
                            orderNumberPartWithoutDot = filledInMlfb;
                        }
                        currentPosition += orderNumberPartWithoutDot.Length;
                        return true;
                    }
                }
                else if (orderNumberPart == choiceDef.Value)
                {
                    currentPosition += orderNumberPart.Length;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the definition's options in order over one shared position. A true from
        /// ParseOption means a required option found nothing, and parsing aborts with null. After
        /// the walk, data is returned only if parts were recorded and DigitsLength equals the digit
        /// count, so unconsumed digits also give null. Null input returns null.
        /// </summary>
        private IOrderNumberData ParseMlfb(OrderNumberDef orderNumberDef, string orderNumber, int quantity, IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            if (orderNumber is null)
            {
                return null;
            }

            var currentPosition = 0;

            var orderNumberData = new OrderNumberData(orderNumberDef, quantity);
            var parsedMlfb = new MlfbFormatter(orderNumber);

            foreach (var optionDef in orderNumberDef.Options)
            {
                inputConfig.CancellationToken.ThrowIfCancellationRequested();
                if (ParseOption(optionDef, parsedMlfb, orderNumberData, ref currentPosition, inputConfig, actualConfig))
                {
                    return null;
                }
            }
            return (!orderNumberData.IsEmpty() && orderNumberData.DigitsLength() == parsedMlfb.Digits.Length) ? orderNumberData : null;
        }

        /// <summary>
        /// Returns true only to abort parsing, when an option with an empty Conditions list records
        /// no matching choice. Parent sub-options are skipped in the recursion; for non-RadioBox
        /// options their choices are tried through EnumerateChoices. Results of recursive
        /// sub-option parses are ignored, so a missing sub-option does not abort the whole parse.
        /// </summary>
        private bool ParseOption(
            OptionDef optionDef,
            MlfbFormatter parsedMlfb,
            IOrderNumberData orderNumberData,
            ref int currentPosition,
            IInputConfigData inputConfig,
            IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            if (optionDef.RenderType == RenderType.RadioBox)
            {
                if (optionDef.Output == OutputType.ShortOption)
                {
                    ParseShortOption(optionDef, parsedMlfb, orderNumberData, inputConfig);
                }
                else
                {
                    var foundDigits = false;
                    // RadioBox choices are filtered by their conditions against the config state
                    // at parse time, and the first one that matches the digits is recorded.
                    foreach (var choiceDef in GetEnabledChoices(inputConfig, actualConfig, optionDef))
                    {
                        if (ParseMlfbPart(inputConfig, optionDef, choiceDef, orderNumberData, parsedMlfb, ref currentPosition))
                        {
                            foundDigits = true;
                            break;
                        }
                    }
                    if (!foundDigits)
                    {
                        if (optionDef.Conditions?.Count < 1)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                switch (optionDef.Output)
                {
                    case OutputType.Digit or OutputType.DigitWithQuantity:
                        // Tries all choices, including those of Parent sub-options, and stops at
                        // the first that matches the digits at the current position.
                        foreach (var choiceDef in EnumerateChoices(optionDef))
                        {
                            if (ParseMlfbPart(inputConfig, optionDef, choiceDef, orderNumberData, parsedMlfb, ref currentPosition))
                            {
                                break;
                            }
                        }
                        // Unlike the RadioBox branch, success here is judged by whether an article
                        // part exists for this option, not by a loop flag.
                        if (orderNumberData.GetArticlePart(optionDef) is null)
                        {
                            if (optionDef.Conditions?.Count < 1)
                            {
                                return true;
                            }
                        }
                        break;
                    case OutputType.ShortOption:
                        ParseShortOption(optionDef, parsedMlfb, orderNumberData, inputConfig);
                        break;
                }
            }

            foreach (var subOption in optionDef.SubOptions.Where(a => a.Output != OutputType.Parent))
            {
                inputConfig.CancellationToken.ThrowIfCancellationRequested();
                ParseOption(subOption, parsedMlfb, orderNumberData, ref currentPosition, inputConfig, actualConfig);
            }

            return false;
        }

        /// <summary>
        /// Short options consume no digit positions. The first choice whose non-empty value is in
        /// parsedMlfb.ShortOptions is recorded and the rest are ignored; nothing is recorded when
        /// none is present.
        /// </summary>
        private void ParseShortOption(OptionDef optionDef, MlfbFormatter parsedMlfb, IOrderNumberData orderNumberData, IInputConfigData inputConfig)
        {
            foreach (var choiceDef in EnumerateChoices(optionDef))
            {
                inputConfig.CancellationToken.ThrowIfCancellationRequested();
                if (!string.IsNullOrEmpty(choiceDef.Value) && parsedMlfb.ShortOptions.Contains(choiceDef.Value))
                {
                    orderNumberData.AddArticlePart(optionDef, new ArticlePart(choiceDef, inputConfig.TranslationHelper));
                    return;
                }
            }
        }

        /// <summary>
        /// Matches one choice at currentPosition and, on success, records an ArticlePart and
        /// advances the position by the choice length. With ignoreMlfbPart the choice value is used
        /// in place of the slice, and after the position advances it is written into parsedMlfb
        /// through ChangeMlfbPart.
        /// </summary>
        private static bool ParseMlfbPart(
            IInputConfigData inputConfig,
            OptionDef optionDef,
            ChoiceDef choiceDef,
            IOrderNumberData orderNumberData,
            MlfbFormatter parsedMlfb,
            ref int currentPosition,
            bool ignoreMlfbPart = false)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            if (string.IsNullOrEmpty(choiceDef?.Value))
            {
                return false;
            }

            if ((currentPosition + choiceDef.Value.Length) <= parsedMlfb.Digits.Length)
            {
                var orderNumberPart = parsedMlfb.Digits.Substring(currentPosition, choiceDef.Value.Length);
                if (ignoreMlfbPart)
                {
                    orderNumberPart = choiceDef.Value;
                }

                if (optionDef.OrderNumber.IsPrimary)
                {
                    var filledInMlfb = MatchAndMergePrimaryOrderNumber(orderNumberPart, choiceDef.Value);
                    if (!string.IsNullOrEmpty(filledInMlfb))
                    {
                        var orderNumberPartWithoutDot = orderNumberPart;
                        if (optionDef.RenderType == RenderType.RadioBox)
                        {
                            orderNumberPartWithoutDot = filledInMlfb;
                        }
                        currentPosition += orderNumberPartWithoutDot.Length;

                        // For primary numbers the stored value keeps the slice's dots unless the
                        // option is a RadioBox. Example: slice "1.3" and choice "123" merge to
                        // "123"; a RadioBox stores "123", while any other render type stores
                        // "1.3".
                        var actualArticlePart = new ArticlePart
                        {
                            Value = orderNumberPartWithoutDot,
                            ArticleText = inputConfig.TranslationHelper.GetText(choiceDef.ArticleText),
                            ManufacturerText = inputConfig.TranslationHelper.GetText(choiceDef.ManufacturerText)
                        };
                        orderNumberData.AddArticlePart(optionDef, actualArticlePart);
                        if (ignoreMlfbPart)
                        {
                            parsedMlfb.ChangeMlfbPart(orderNumberPart, currentPosition, orderNumberPart.Length);
                        }
                        return true;
                    }
                }
                else if (orderNumberPart == choiceDef.Value)
                {
                    currentPosition += orderNumberPart.Length;
                    // Non-primary parts are built directly from the choice through the translation
                    // helper.
                    orderNumberData.AddArticlePart(optionDef, new ArticlePart(choiceDef, inputConfig.TranslationHelper));
                    return true;
                }
            }

            return false;
        }

        //Das Merge-Ergebnis hängt vom Produkt ab. Diese Logik ist im SizerConfigurationEngine implematniert. Der OrderNumberEvaluator kann nur auf Hardcodierungen setzen, ohne Möglichkeit zur Erweiterung.
        //Hinweis: Erweiterungen des OrderNumberEvaluators sind innerhalb der OrderNumberExtensions möglich
        private static string MatchAndMergePrimaryOrderNumber(string orderNumberPart, string choice)
        {
            // Compares position by position: a '.' on one side takes the other side's character,
            // equal characters are kept, and a mismatch or a '.' on both sides gives null.
            // Example: ("1.3", "123") gives "123", while ("1.3", "1.4") gives null at the second
            // position. The loop follows orderNumberPart's length, and callers pass a slice as
            // long as the choice.
            StringBuilder mergedOrderNumber = new StringBuilder();

            for (int i = 0; i < orderNumberPart.Length; i++)
            {
                var p = orderNumberPart[i];
                var c = choice[i];

                if (p.Equals('.') && c.Equals('.'))
                {
                    return null;
                }

                if (p.Equals('.'))
                {
                    mergedOrderNumber.Append(c);
                }
                else if (c.Equals('.'))
                {
                    mergedOrderNumber.Append(p);
                }
                else if (p.Equals(c))
                {
                    mergedOrderNumber.Append(p);
                }
                else
                {
                    return null;
                }
            }

            return mergedOrderNumber.ToString();
        }

        /// <summary>
        /// Yields the option's own choices first, then, depth-first, the choices of every
        /// sub-option whose output is Parent. It is lazy, so callers that stop at the first match
        /// do not walk the rest.
        /// </summary>
        private IEnumerable<ChoiceDef> EnumerateChoices(OptionDef option)
        {
            foreach (var choiceDef in option.Choices)
            {
                yield return choiceDef;
            }

            foreach (var parentOption in option.SubOptions.Where(a => a.Output == OutputType.Parent))
            {
                foreach (var choiceDef in EnumerateChoices(parentOption))
                {
                    yield return choiceDef;
                }
            }
        }

        /// <summary>
        /// Runs the pipeline in a fixed order: definition search, secondary validation, primary
        /// parse, secondary parse, option evaluation, then extension post-processing. Only
        /// ConfigErrorException is converted into an error result; cancellation and any other
        /// exception reach the caller.
        /// </summary>
        private IActualConfigData EvaluateConfiguration(CultureInfo cultureInfo, IInputConfigData inputConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            try
            {
                var actualConfig = SearchConfigEngineData(inputConfig, cultureInfo);
                if (actualConfig is null)
                {
                    throw new ConfigErrorException(inputConfig.TranslationHelper.GetErrorText("Error_NoConfigFound"));
                }

                // Runs before parsing, so an unacceptable secondary number fails Change and Get
                // before any option is evaluated.
                ValidateSecondaryOrderNumbers(inputConfig, actualConfig);

                // The primary parse creates actualConfig.OrderNumbers, which the secondary parse
                // writes into, so these two calls cannot be swapped.
                ParsePrimaryOrderNumber(inputConfig, actualConfig, cultureInfo);
                ParseSecondaryOrderNumbers(inputConfig, actualConfig);
                if (inputConfig.Function == ConfigFunction.Get)
                {
                    actualConfig.OrderNumbers.Editable = false;
                }
                // Options are evaluated in the definition's EvaluationOrder. Conditions and parent
                // checks read options added earlier, so an option that depends on another must
                // come after it.
                foreach (var option in actualConfig.ConfigDef.EvaluationOrder)
                {
                    inputConfig.CancellationToken.ThrowIfCancellationRequested();
                    EvaluateOption(inputConfig, actualConfig, option);
                }

                // Extensions run once all options have been evaluated and added.
                foreach (var extension in actualConfig.ConfigDef.Extensions)
                {
                    extension.PostEvaluateConfiguration(inputConfig, actualConfig);
                }
                return actualConfig;
            }
            catch (ConfigErrorException configError)
            {
                // The error result carries only a status, with no ConfigDef or OrderNumbers, which
                // is why the end log uses ConfigDef?.Id.
                return new ActualConfigData
                {
                    Status = new SizerResultStatus(ResultState.Error, configError.Message)
                };
            }
        }

        /// <summary>
        /// Checks each secondary number against the additional order number definitions of every
        /// data definition matching the primary number, plus those of the found definition. A
        /// number that none accepts throws Error_NoConfigFound for Change and Get. For Start the
        /// check still runs but does not raise the error.
        /// </summary>
        private void ValidateSecondaryOrderNumbers(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            // Filter based on PrimaryOrderNumber, not all primary order numbers which are currently parsed (for example in MergePrimaryOrderNumbersRequest 2xx it contains also second primary order number IE5 which does not contain AdditionalOrderNumbers. 
            var dataDefs = _dataHandler.Data.Where(x => MatchConfigBaseTypeMlfbs(inputConfig.OrderNumbers.PrimaryOrderNumber, x));
            if (inputConfig.OrderNumbers.SecondaryOrderNumbers is not null && inputConfig.OrderNumbers.SecondaryOrderNumbers.Any())
            {
                foreach (var secondaryOrderNumber in inputConfig.OrderNumbers.SecondaryOrderNumbers)
                {
                    // Union drops duplicate definitions before checking. The lazy query on
                    // dataDefs is re-run for every secondary number.
                    if (!(dataDefs != null && dataDefs.SelectMany(x => x.AdditionalOrderNumbers)
                        .Union(actualConfig.ConfigDef.AdditionalOrderNumbers)
                        .Any(x => CheckSecondaryMlfb(x, secondaryOrderNumber.OrderNumber, secondaryOrderNumber.Quantity, inputConfig, actualConfig))) && inputConfig.Function != ConfigFunction.Start)
                    {
                        throw new ConfigErrorException((inputConfig.TranslationHelper.GetErrorText("Error_NoConfigFound")));
                    }
                }
            }
        }

        private void EvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, OptionDef optionDef)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            var orderNumberData = actualConfig.OrderNumbers.GetOrderNumber(optionDef.OrderNumber.Id);
            if (orderNumberData is null)
            {
                orderNumberData = new OrderNumberData(optionDef.OrderNumber, -1);
                actualConfig.OrderNumbers.SetOrderNumber(orderNumberData);
            }

            // All three checks must pass. && stops at the first failure, so extensions are not
            // asked about visibility when the conditions already fail.
            if (IsConditionsEnabled(optionDef.Conditions, inputConfig, actualConfig) &&
                IsOptionExtensionsEnabled(optionDef, inputConfig, actualConfig) &&
                IsParentOptionEnabled(optionDef, actualConfig))
            {
                if (optionDef.RenderType == RenderType.RadioBox)
                {
                    // A RadioBox is not chosen by the user: its first enabled choice becomes the
                    // selection.
                    var selectedChoiceDef = GetEnabledChoices(inputConfig, actualConfig, optionDef).FirstOrDefault();

                    // Primary RadioBox parts are recorded during parsing with their dots merged,
                    // so only non-primary order numbers get the part here.
                    if (!optionDef.OrderNumber.IsPrimary)
                    {
                        orderNumberData.AddArticlePart(optionDef, new ArticlePart(selectedChoiceDef, inputConfig.TranslationHelper));
                    }

                    var optionData = new OptionData(optionDef, inputConfig.TranslationHelper.GetText(GetGroupText(optionDef)));
                    optionData.EnableChoice(selectedChoiceDef);
                    optionData.Selected = selectedChoiceDef;
                    actualConfig.AddOption(optionData);
                }
                else
                {
                    EvaluateSelectableOption(inputConfig, actualConfig, optionDef, orderNumberData);
                }
                return;
            }
            // A disabled option loses its article part, so its digits drop out of the order
            // number. It is also not added to actualConfig, so later conditions and parent checks
            // treat it as absent.
            orderNumberData.RemoveArticlePart(optionDef);
        }

        /// <summary>
        /// Choices are evaluated against the current config state. The list keeps definition order,
        /// so callers using FirstOrDefault get the first enabled choice.
        /// </summary>
        private IList<ChoiceDef> GetEnabledChoices(IInputConfigData inputConfig, IActualConfigData actualConfig, OptionDef optionDef)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            return optionDef.Choices.Where(choiceDef => IsConditionsEnabled(choiceDef.Conditions, inputConfig, actualConfig)).ToList();
        }

        /// <summary>
        /// Every extension is asked because &amp;= does not short-circuit; with no extensions the
        /// option counts as visible.
        /// </summary>
        private bool IsOptionExtensionsEnabled(OptionDef optionDef, IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            var ret = true;
            foreach (var extension in optionDef.Extensions)
            {
                inputConfig.CancellationToken.ThrowIfCancellationRequested();
                ret &= extension.OptionVisible(inputConfig, actualConfig);
            }
            return ret;
        }

        /// <summary>
        /// An option without a parent is enabled. A parent that is not yet evaluated, or is
        /// disabled, makes the child disabled, so parents must precede children in EvaluationOrder.
        /// </summary>
        private bool IsParentOptionEnabled(OptionDef optionDef, IActualConfigData actualConfig)
        {
            var parentOptionDef = optionDef.Parent;
            if (parentOptionDef is not null)
            {
                var parentOptionData = actualConfig.GetOption(parentOptionDef.Id);
                if (parentOptionData is not null)
                {
                    var choiceDef = parentOptionData.Selected;
                    if (optionDef.Output == OutputType.Parent)
                    {
                        ///This optionDef is Output=parent. Only Selected (and enabled) subOption has to be evaluated.
                        if (choiceDef.SubOptionId != optionDef.Id)
                        {
                            return false;
                        }
                    }
                    else if (!IsOptionEnabled(parentOptionData, actualConfig))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides by output type whether the option's current selection counts as active. Digit
        /// and ShortOption need a non-empty selected value, Quantity needs a selected quantity
        /// above 0, and DigitWithQuantity needs both. Parent defers to its own parent chain, and
        /// any other output type counts as enabled.
        /// </summary>
        private bool IsOptionEnabled(IOptionData optionData, IActualConfigData actualConfig)
        {
            var choiceDef = optionData.Selected;
            switch (optionData.Option.Output)
            {
                case OutputType.Digit:
                case OutputType.ShortOption:
                    if (string.IsNullOrEmpty(choiceDef.Value))
                    {
                        return false;
                    }
                    break;
                case OutputType.Quantity:
                    if (optionData.GetSelectedQuantity() <= 0)
                    {
                        return false;
                    }
                    break;
                case OutputType.DigitWithQuantity:
                    if (string.IsNullOrEmpty(choiceDef.Value) || (optionData.GetSelectedQuantity() <= 0))
                    {
                        return false;
                    }
                    break;
                case OutputType.Parent:
                    return IsParentOptionEnabled(optionData.Option, actualConfig);
            }
            return true;
        }

        /// <summary>
        /// Chooses the selection for a user-selectable option in priority order. On Change, the
        /// affected option takes the changed value; otherwise extensions decide, then the value and
        /// quantity parsed from the order number, then a matching Parent sub-option. Without a
        /// selection it falls back to default or empty, lets extensions post-process, then writes
        /// quantity, article part and consequences.
        /// </summary>
        private void EvaluateSelectableOption(IInputConfigData inputConfig, IActualConfigData actualConfig, OptionDef optionDef, IOrderNumberData orderNumberData)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            var groupText = GetGroupText(optionDef);
            var optionData = new OptionData(optionDef, inputConfig.TranslationHelper.GetText(groupText));
            var articlePart = orderNumberData.GetArticlePart(optionDef);

            // Records whether any enabled choice leads into a sub-option; the sub-option search
            // below runs only in that case.
            var parentChoices = false;
            foreach (var choiceDef in optionDef.Choices)
            {
                inputConfig.CancellationToken.ThrowIfCancellationRequested();
                if (IsConditionsEnabled(choiceDef.Conditions, inputConfig, actualConfig))
                {
                    optionData.EnableChoice(choiceDef);
                    if (!string.IsNullOrEmpty(choiceDef.SubOptionId))
                    {
                        parentChoices = true;
                    }
                }
            }

            // Only the option the user changed takes the new value; every other option re-derives
            // its selection.
            if (inputConfig.AffectedOption?.OptionId == optionDef.Id)
            {
                optionData.SetOptionValue(inputConfig.ChangedValue);
            }
            else
            {
                // With no parsed part the previous value is the empty string, so a Digit choice
                // whose Value is "" can still match it, while a null Value cannot.
                var actualValue = articlePart?.Value ?? string.Empty;

                // Extensions run before parsing-based matching, and a selection they set is kept
                // because the matching below only runs when Selected is still null.
                foreach (var extension in optionDef.Extensions)
                {
                    inputConfig.CancellationToken.ThrowIfCancellationRequested();
                    extension.ParseEvaluateOption(inputConfig, actualConfig, optionData);
                }

                if (optionData.Selected is null)
                {
                    // The loop does not break, so when several enabled choices match, the last one
                    // in order is selected.
                    foreach (var choiceDef in optionData.EnabledChoices())
                    {
                        inputConfig.CancellationToken.ThrowIfCancellationRequested();
                        if (MatchPreviousValue(optionDef, choiceDef, actualValue, orderNumberData.Quantity))
                        {
                            optionData.Selected = choiceDef;
                            if (choiceDef.QuantityField == QuantityField.Input)
                            {
                                // For free-input quantities the parsed quantity is also copied
                                // into the input text.
                                optionData.Input = orderNumberData.Quantity.ToString();
                            }
                        }
                    }
                    if (optionData.Selected is null && parentChoices)
                    {
                        // Example: a choice with SubOptionId "X" is selected when Parent
                        // sub-option "X", or one below it, has a choice matching the parsed value.
                        // As above, the last matching enabled choice wins.
                        var selectedSubOptionId = FindSelectedSubOptionId(optionDef, actualValue, orderNumberData.Quantity, inputConfig.CancellationToken);
                        if (!string.IsNullOrEmpty(selectedSubOptionId))
                        {
                            foreach (var choiceDef in optionData.EnabledChoices())
                            {
                                inputConfig.CancellationToken.ThrowIfCancellationRequested();
                                if (choiceDef.SubOptionId == selectedSubOptionId)
                                {
                                    optionData.Selected = choiceDef;
                                }
                            }
                        }
                    }
                }
            }

            if (optionData.Selected is null)
            {
                // Sub-options and Start calls fall back to the option's default, while top-level
                // options on Change or Get are set empty; OptionData decides what either call
                // selects.
                if (optionDef.Parent is not null || inputConfig.Function == ConfigFunction.Start)
                {
                    optionData.SetDefault();
                }
                else
                {
                    optionData.SetEmpty();
                }
            }

            // One event object is shared by all extensions, so any of them can change
            // UpdateOrderNumberData before it is read below.
            var extensionEvent = new PostEvaluateOptionConfig();
            foreach (var extension in optionDef.Extensions)
            {
                extension.PostEvaluateOption(inputConfig, actualConfig, optionData, extensionEvent);
            }

            var selectedChoiceDef = optionData.Selected;
            if (selectedChoiceDef is null)
            {
                // Reaching this point without a selection is a configuration error for this
                // option, and the option id is passed into the error text.
                throw new ConfigErrorException(inputConfig.TranslationHelper.GetErrorText("Error_EmptySelected", optionDef.Id));
            }

            // The order number data is rewritten from the final selection only when
            // UpdateOrderNumberData is set after the extensions have run.
            if (extensionEvent.UpdateOrderNumberData)
            {
                // Quantity is taken from the selection only for outputs that carry a quantity.
                if (optionDef.Output == OutputType.DigitWithQuantity || optionDef.Output == OutputType.Quantity)
                {
                    orderNumberData.Quantity = optionData.GetSelectedQuantity();
                }

                IArticlePart selectedPart = null;
                if (!string.IsNullOrEmpty(selectedChoiceDef.Value))
                {
                    selectedPart = new ArticlePart(selectedChoiceDef, inputConfig.TranslationHelper);
                }
                // A choice that opens a sub-option writes no part; the sub-option records its own
                // digits when it is evaluated.
                if (string.IsNullOrEmpty(selectedChoiceDef.SubOptionId))
                {
                    orderNumberData.AddArticlePart(optionDef, selectedPart);
                }
            }

            // Primary consequences go to the configuration-wide dictionary and others to this
            // order number's. A later option in evaluation order overwrites an earlier value for
            // the same id.
            foreach (var consequenceDef in selectedChoiceDef.Consequences)
            {
                if (consequenceDef.IsPrimary)
                {
                    actualConfig.Consequences[consequenceDef.Id] = consequenceDef.Value;
                }
                else
                {
                    orderNumberData.Consequences[consequenceDef.Id] = consequenceDef.Value;
                }
            }

            // Added last, so conditions of later options see the final selection.
            actualConfig.AddOption(optionData);
        }

        /// <summary>
        /// Prefers the option's own group text and falls back to its order number's group text when
        /// that is missing or empty.
        /// </summary>
        private static TextDef GetGroupText(OptionDef optionDef)
        {
            if (!string.IsNullOrEmpty(optionDef.GroupText?.Text))
            {
                return optionDef.GroupText;
            }
            return optionDef.OrderNumber.GroupText;
        }

        /// <summary>
        /// Tests whether a choice reproduces what was parsed: by value for Digit, ShortOption and
        /// Parent outputs, by quantity for Quantity, and by both for DigitWithQuantity. Other
        /// output types do not match.
        /// </summary>
        private static bool MatchPreviousValue(OptionDef optionDef, ChoiceDef choiceDef, string previousValue, int quantity)
        {
            switch (optionDef.Output)
            {
                case OutputType.Digit or OutputType.ShortOption or OutputType.Parent:
                    if (choiceDef.Value == previousValue)
                        return true;
                    break;
                case OutputType.Quantity:
                    if (MatchQuantity(quantity, choiceDef, optionDef.IgnoreQuantityCheck))
                        return true;
                    break;
                case OutputType.DigitWithQuantity:
                    if (choiceDef.Value == previousValue && MatchQuantity(quantity, choiceDef, optionDef.IgnoreQuantityCheck))
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// QuantityField.None needs an exact match with the choice's Quantity unless the option
        /// ignores the check. Input accepts any quantity from NumMinimum to NumMaximum inclusive;
        /// for example, minimum 1 and maximum 10 accept 10 but not 11. Other fields do not match.
        /// </summary>
        private static bool MatchQuantity(int quantity, ChoiceDef choiceDef, bool ignoreQuantityCheck)
        {
            switch (choiceDef.QuantityField)
            {
                case QuantityField.None:
                    if (ignoreQuantityCheck || quantity == choiceDef.Quantity)
                    {
                        return true;
                    }
                    break;
                case QuantityField.Input:
                    if (quantity >= choiceDef.NumMinimum && quantity <= choiceDef.NumMaximum)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Returns the id of the Parent sub-option whose choices reproduce the parsed value,
        /// searching deeper levels through choices that carry a SubOptionId. When several
        /// sub-options match directly, the last one wins; null means none matched.
        /// </summary>
        private string FindSelectedSubOptionId(OptionDef optionDef, string actualValue, int quantity, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            string ret = null;
            foreach (var subOption in optionDef.SubOptions.Where(a => a.Output == OutputType.Parent))
            {
                cancellationToken.ThrowIfCancellationRequested();
                var choiceHasSuboptionId = false;
                foreach (var choiceDef in subOption.Choices)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (!string.IsNullOrEmpty(choiceDef.SubOptionId))
                    {
                        choiceHasSuboptionId = true;
                    }

                    if (MatchPreviousValue(subOption, choiceDef, actualValue, quantity))
                    {
                        ret = subOption.Id;
                    }
                }

                // Recursion happens only while nothing has been found yet. The sub-option is then
                // taken if one of its choices points to the id found below.
                if (string.IsNullOrEmpty(ret) && choiceHasSuboptionId)
                {
                    var subOptionId = FindSelectedSubOptionId(subOption, actualValue, quantity, cancellationToken);
                    foreach (var choiceDef in subOption.Choices)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        if (choiceDef.SubOptionId == subOptionId)
                        {
                            ret = subOption.Id;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Only the first ConditionDef in the list is evaluated, as the root. An empty list yields
        /// null and therefore counts as fulfilled.
        /// </summary>
        private bool IsConditionsEnabled(IEnumerable<ConditionDef> conditionDefList, IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            var rootCondition = conditionDefList.FirstOrDefault();
            return EvaluateCondition(rootCondition, inputConfig, actualConfig);
        }

        /// <summary>
        /// A missing condition is fulfilled. A compare condition reads a value, and any other kind
        /// combines its sub-conditions.
        /// </summary>
        private bool EvaluateCondition(ConditionDef conditionDef, IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            var isFulfilled = true;
            if (conditionDef is not null)
            {
                if (conditionDef is ConditionCompareDef conditionCompareDef)
                {
                    isFulfilled = EvaluateConditionCompareOps(conditionCompareDef, inputConfig, actualConfig);
                }
                else
                {
                    isFulfilled = EvaluateConditionBoolOps(conditionDef, inputConfig, actualConfig);
                }
            }
            return isFulfilled;
        }

        /// <summary>
        /// Folds all sub-conditions in order with the node's Operation, evaluating every one
        /// without short-circuit. And and Or behave as usual, Xor keeps a running parity, and Not
        /// returns the negation of the last sub-condition only. Example for Xor over true, true,
        /// true: true, then false, then true. No sub-conditions, or an unhandled operation, leaves
        /// the result unset, which counts as fulfilled.
        /// </summary>
        private bool EvaluateConditionBoolOps(ConditionDef conditionDef, IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            bool? ret = null;
            foreach (var subCondition in conditionDef.SubConditions)
            {
                var isFulfilled = EvaluateCondition(subCondition, inputConfig, actualConfig);
                switch (conditionDef.Operation)
                {
                    case Operation.And:
                        if (!ret.HasValue)
                        {
                            ret = isFulfilled;
                        }
                        else
                        {
                            ret = isFulfilled ? ret : false;
                        }
                        break;
                    case Operation.Or:
                        if (!ret.HasValue)
                        {
                            ret = isFulfilled;
                        }
                        else
                        {
                            ret = isFulfilled ? true : ret;
                        }
                        break;
                    case Operation.Xor:
                        if (!ret.HasValue)
                        {
                            ret = isFulfilled;
                        }
                        else
                        {
                            ret = ret ^ isFulfilled;
                        }
                        break;
                    case Operation.Not:
                        ret = !isFulfilled;
                        break;
                }
            }
            return !ret.HasValue || ret.Value;
        }

        /// <summary>
        /// Picks the value to compare from the condition's target. That is the current text of an
        /// order number (null if it has no data), a context entry, or, for an evaluated option, its
        /// selected choice id, recorded article value or enabled state. A missing context key, an
        /// empty TargetId or an option not yet evaluated leaves the empty string, and the Comparer
        /// decides.
        /// </summary>
        private bool EvaluateConditionCompareOps(ConditionCompareDef conditionDef, IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            inputConfig.CancellationToken.ThrowIfCancellationRequested();
            object source = string.Empty;
            switch (conditionDef.Target)
            {
                case ConditionTarget.OrderNumber:
                    source = actualConfig.OrderNumbers.GetOrderNumber(conditionDef.TargetId)?.ConvertToOrderNumber()?.OrderNumber;
                    break;
                case ConditionTarget.ConfigContext:
                    if (inputConfig.ConfigContext.ContextDictionary.ContainsKey(conditionDef.TargetId))
                    {
                        source = inputConfig.ConfigContext.ContextDictionary[conditionDef.TargetId];
                    }
                    break;
                case ConditionTarget.Option:
                    if (!string.IsNullOrEmpty(conditionDef.TargetId))
                    {
                        var optionData = actualConfig.GetOption(conditionDef.TargetId);
                        if (optionData is not null)
                        {
                            switch (conditionDef.TargetField)
                            {
                                case ConditionField.Id:
                                    source = optionData.Selected?.Id;
                                    break;
                                case ConditionField.Value:
                                    source = actualConfig.OrderNumbers.GetOrderNumber(optionData.Option.OrderNumber.Id)?.GetArticlePart(optionData.Option)?.Value;
                                    break;
                                case ConditionField.Enabled:
                                    source = IsOptionEnabled(optionData, actualConfig);
                                    break;
                            }
                        }
                    }
                    break;
            }
            return conditionDef.Comparer.CompareTo(source);
        }

        /// <summary>
        /// Uses the default choice value of the definition's first primary option with
        /// RenderType.None as the base-type pattern. A definition without such an option or default
        /// gives a null pattern, which matches only an empty base-type number.
        /// </summary>
        private bool MatchConfigBaseTypeMlfbs(string baseTypeOrderNumber, ConfigEngineDataDef data)
        {
            var baseTypeMlfbDot = data.PrimaryOrderNumber.Options
                .FirstOrDefault(x => x.RenderType == RenderType.None)?
                .Choices
                .FirstOrDefault(x => x.IsDefault || x.Id.ToLower().Equals(_default))?
                .Value;

            return MatchOrderNumbersTolerant(baseTypeMlfbDot, baseTypeOrderNumber);
        }

        // Checks if two strings orderNumberDot and orderNumberQuestion are equal. Position of dots can be different.
        // Example
        // match("...8.", ".1.R.") = false
        private bool MatchOrderNumbersTolerant(string orderNumberDot, string orderNumberQuestion)
        {
            // Only positions present in both strings are compared, so extra characters in either
            // string are ignored. Example: ("AB.", "ABX12") and ("ABC", "AB") both match, and
            // ("AB", "A?") matches through the '?'.
            char questionMarkDelimiter = '?';
            char dotDelimiter = '.';

            // Two empty or null strings match each other; if only one side is empty, they do not
            // match.
            if (string.IsNullOrEmpty(orderNumberDot) && string.IsNullOrEmpty(orderNumberQuestion))
            {
                return true;
            }

            if (string.IsNullOrEmpty(orderNumberDot) || string.IsNullOrEmpty(orderNumberQuestion))
            {
                return false;
            }

            for (int i = 0; i < orderNumberDot.Length; i++)
            {
                if (i < orderNumberQuestion.Length &&
                    orderNumberDot[i] != orderNumberQuestion[i] &&
                    orderNumberQuestion[i] != questionMarkDelimiter && orderNumberDot[i] != dotDelimiter)
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Logs the information for the start and end of the methods using the library.
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="methodName"></param>
        /// <param name="state"></param>
        /// <param name="orderNumbers"></param>
        /// <param name="context"></param>
        /// <param name="consequence"></param>
        /// <param name="option"></param>
        /// <param name="value"></param>
        /// <param name="configId"></param>
        private void LogInfoMessage(
            bool begin,
            string methodName,
            IResultStatus state = null,
            IOrderNumbers orderNumbers = null,
            IConfigContext context = null,
            IConfigurationConsequence consequence = null,
            IOption option = null,
            IOptionValue value = null,
            string configId = null)
        {
            // Builds one line per call, starting for example "SizerConfigurationEngine - GetStatus
            // (cfg)  - End: Status: Error: text, ". Order numbers and option follow when supplied;
            // context and consequences appear only when they have entries.
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.Append($"{nameof(SizerConfigurationEngine)} - {methodName} ");
            if (!string.IsNullOrEmpty(configId))
            {
                messageBuilder.Append($" ({configId}) ");
            }
            messageBuilder.Append($" - {(begin ? "Begin" : "End")}: ");
            if (state is not null)
            {
                messageBuilder.Append($"Status: {state.State}");
                if (!string.IsNullOrEmpty(state.Message))
                {
                    messageBuilder.Append($": {state.Message}");
                }
                messageBuilder.Append($", ");
            }
            if (orderNumbers is not null)
            {

                messageBuilder.Append($"OrderNumbers: ");
                messageBuilder.Append($"Primary: {orderNumbers.PrimaryOrderNumber}, ");
                messageBuilder.Append($"BaseType: {orderNumbers.BaseTypeOrderNumber}, ");
                if (orderNumbers.SecondaryOrderNumbers?.Count > 0)
                {
                    messageBuilder.Append($"Secondary: ");
                    foreach (var seconaryOrderNumber in orderNumbers.SecondaryOrderNumbers)
                    {
                        messageBuilder.Append($"{seconaryOrderNumber.Quantity}x {seconaryOrderNumber.OrderNumber}, ");
                    }
                }
            }
            if (context is not null && context.ContextDictionary?.Count > 0)
            {
                messageBuilder.Append($"ConfigContext: ");
                foreach (var conxtextItem in context.ContextDictionary)
                {
                    messageBuilder.Append($"({conxtextItem.Key}: {conxtextItem.Value}), ");
                }
            }
            if (consequence is not null && consequence.PrimaryConsequenceDictionary?.Count > 0)
            {
                messageBuilder.Append($"ConfigConsequence: ");
                foreach (var consequenceItem in consequence.PrimaryConsequenceDictionary)
                {
                    messageBuilder.Append($"({consequenceItem.Key}: {consequenceItem.Value}), ");
                }
            }
            if (option is not null)
            {
                messageBuilder.Append($"Option: {option.OptionId}, ");
                messageBuilder.Append($"Value: {value?.Id}, ");
            }

            // A logger named after this class is fetched on every call, and the message is written
            // at info level.
            var logger = Logger.GetLogger(nameof(SizerConfigurationEngine));
            logger.Info(messageBuilder.ToString());
        }


        /// <summary>
        /// Only marks the instance as disposed on the first call; derived classes can override this
        /// to add their own cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Follows the standard dispose pattern: runs Dispose(true) and tells the garbage collector
        /// that no finalizer needs to run for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
