/*
 * Builds usage-statistics events for CPD actions and hands each one to the injected IStatistics
 * recorder, then writes the same event to the CPD log. Every public Record method follows one
 * path: CreateParameters seeds a string dictionary with a Version entry, the method adds its own
 * entries (plain strings, or statistics models turned into JSON by AddParameter), passes the
 * dictionary with the integer form of a StatisticEventIds value to m_Statistics, and finally calls
 * LogStatisticRecording. The recorder call uses a null-conditional, so with no recorder the event
 * is only logged. Entries are added with Dictionary.Add, so each key may appear only once per
 * event.
 */
using System;
using System.Collections.Generic;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Product.Statistics.Models;
using Cyravex.Plugin;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Statistics;

/// <summary>
/// Statistic for all CPD actions, trigger by the user.
/// </summary>
public class CpdStatistics : ICpdStatistics
{
    /// <summary>
    /// Receiver of every event; each call goes through ?. so a null recorder set in the constructor
    /// silently skips recording while logging still happens.
    /// </summary>
    private readonly IStatistics                  m_Statistics;
    /// <summary>
    /// Taken from Serializer.Instance when the object is built; used both to turn models into JSON
    /// parameter values and to turn a whole parameter dictionary into the log message.
    /// </summary>
    private readonly Serializer                   m_Serializer = Serializer.Instance;
    /// <summary>
    /// Used only by the IEC RecordClickedCalculate to find the frequency converter attached to a
    /// Sinamics-controlled motor; a failure there is caught by that method's try block.
    /// </summary>
    private readonly ISinamicsLoadHelper          m_SinamicsLoadHelper;
    /// <summary>
    /// Logged together with the exception whenever building the statistics models inside a try
    /// block fails.
    /// </summary>
    private const    string m_FailMessage         = "Failed to serialize paramters for statistics";

    /// <summary>
    /// Constructor of <seealso cref="CpdStatistics"/>.
    /// </summary>
    /// <param name="statistics"> Interface for creating parameters. </param>
    public CpdStatistics(IStatistics statistics, ISinamicsLoadHelper sinamicsLoadHelper)
    {
        // Neither argument is checked, so a null statistics recorder is accepted and handled by
        // the ?. calls.
        m_Statistics = statistics;
        m_SinamicsLoadHelper = sinamicsLoadHelper;
    }

    /// <summary>
    /// Records statistic, when user created an IEC infeed.
    /// </summary>
    /// <param name="infeed"> The IEC infeed. </param>
    public void RecordCreatedInfeed(IInfeedIec infeed)
    {
        // No try block here, so any exception thrown while building the infeed model leaves this
        // method before anything is recorded or logged.
        Dictionary<string, string> parameters = CreateParameters();
        AddParameter(parameters, StatisticParameterIds.Infeed, new InfeedIecStatisticsModel(infeed));

        // Added after the models so the fixed standard label sits beside the serialized infeed;
        // adding Standard a second time would throw because Dictionary.Add rejects duplicate keys.
        parameters.Add(StatisticParameterIds.Standard, "IEC");
        m_Statistics?.Record(StatisticEventIds.CreatedInfeed.ToInt(), parameters);
        // Logging runs after the recorder call and does not depend on whether a recorder was
        // present.
        LogStatisticRecording(StatisticEventIds.CreatedInfeed, parameters);
    }

    /// <summary>
    /// Records statistic, when user created an UL infeed.
    /// </summary>
    /// <param name="infeed"> The UL infeed. </param>
    public void RecordCreatedInfeed(IInfeedUl infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();
        AddParameter(parameters, StatisticParameterIds.Infeed, new InfeedUlStatisticsModel(infeed));

        parameters.Add(StatisticParameterIds.Standard, "UL");
        m_Statistics?.Record(StatisticEventIds.CreatedInfeed.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.CreatedInfeed, parameters);
    }

    /// <summary>
    /// Records statistics, when a user creates a load feeder.
    /// </summary>
    public void RecordCreatedLoadFeeder(string source, int loadFeederCountInInfeed, string standard)
    {
        Dictionary<string, string> parameters = CreateParameters();

        // Null source or standard values are stored as-is, since the dictionary accepts null
        // values.
        parameters.Add(StatisticParameterIds.Source,           source);
        // InvariantCulture keeps the number's text, including a negative sign, independent of the
        // user's culture settings.
        parameters.Add(StatisticParameterIds.NumberOfFeeders,  loadFeederCountInInfeed.ToString(CultureInfo.InvariantCulture));
        parameters.Add(StatisticParameterIds.Standard,         standard);
        m_Statistics?.Record(StatisticEventIds.CreatedLoadFeeder.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.CreatedLoadFeeder, parameters);
    }

    /// <summary>
    /// Records statistics, when a user creates a load feeder by copy-paste.
    /// </summary>
    public void RecordCopyPastedLoadFeeder(string source, int loadFeederCountInInfeed, string standard)
    {
        Dictionary<string, string> parameters = CreateParameters();

        parameters.Add(StatisticParameterIds.Source,           source);
        parameters.Add(StatisticParameterIds.NumberOfFeeders,  loadFeederCountInInfeed.ToString(CultureInfo.InvariantCulture));
        parameters.Add(StatisticParameterIds.Standard,         standard);
        // Same parameters as RecordCreatedLoadFeeder; only the event id separates copy-paste from
        // normal creation.
        m_Statistics?.Record(StatisticEventIds.CopyPastedLoadFeeder.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.CopyPastedLoadFeeder, parameters);
    }

    /// <inheritdoc/>
    public void RecordCreatedCpdReport()
    {
        // This event carries only the Version entry.
        Dictionary<string, string> parameters = CreateParameters();
        m_Statistics?.Record(StatisticEventIds.CreatedCpdReport.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.CreatedCpdReport, parameters);
    }

    /// <summary>
    /// Records statistics, when a user clicked the calculate button in the
    /// FeederIec view and the cable dimensioning was successful.
    /// </summary>
    public void RecordClickedCalculate(string                     articles,
                                       CableDimensioningSavingResult result,
                                       string                     loadFeederName,
                                       IFeederIec                 feeder,
                                       IElectricalLoadIec         electricalLoad,
                                       IInfeedIec                 infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();
        // Added before the try block so the article list is recorded even if building one of the
        // models fails.
        parameters.Add(StatisticParameterIds.Articles, articles);

        // Models are added in order; if one constructor throws, the entries added before it stay,
        // the later ones are skipped, and the event is still recorded below.
        try
        {
            AddParameter(parameters, StatisticParameterIds.Result,   new CableDimensioningIecStatisticsModel(result));
            AddParameter(parameters, StatisticParameterIds.Feeder,   new FeederIecStatisticsModel(feeder));
            AddParameter(parameters, StatisticParameterIds.Load,     new ElectricalLoadIecStatisticsModel(electricalLoad));
            AddParameter(parameters, StatisticParameterIds.Infeed,   new InfeedIecStatisticsModel(infeed));

            // The null check guards the LoadType access; only Sinamics-controlled motor loads get
            // a frequency-converter entry.
            if (electricalLoad is not null &&
                electricalLoad.LoadType == CpdElectricalLoadType.MotorSinamicsControlled)
            {
                // The helper looks up the converter from the load's Device; when it returns null
                // the FrequencyConverter key is simply left out.
                var connectedFrequencyConverter = m_SinamicsLoadHelper.GetConnectedFrequencyConverter(electricalLoad.Device);
                if (connectedFrequencyConverter is not null)
                {
                    var fcInfo = new FrequencyConverterStatisticsModel(connectedFrequencyConverter, electricalLoad);
                    AddParameter(parameters, StatisticParameterIds.FrequencyConverter, fcInfo);
                }
            }
        }
        catch (Exception exception)
        {
            CPDLogger.Error(exception, m_FailMessage);
        }

        // Added after the try block so the standard is present even when model building failed
        // part-way.
        parameters.Add(StatisticParameterIds.Standard, "IEC");
        m_Statistics?.Record(StatisticEventIds.ClickedCalculate.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculate, parameters);
    }

    /// <summary>
    /// Records statistics, when a user clicked the calculate button in the
    /// FeederUl view and the cable dimensioning was successful.
    /// </summary>
    public void RecordClickedCalculate(string                     articles,
                                       CableDimensioningSavingResultUl result,
                                       string                     loadFeederName,
                                       IFeederUl                  feeder,
                                       IElectricalLoadUl          electricalLoad,
                                       IInfeedUl                  infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();
        // Added outside the try block so it survives a failure in any of the UL models.
        parameters.Add(StatisticParameterIds.Articles, articles);

        // Same partial-failure behaviour as the IEC overload, but without the frequency-converter
        // lookup.
        try
        {
            AddParameter(parameters, StatisticParameterIds.Result,   new CableDimensioningUlStatisticsModel(result));
            AddParameter(parameters, StatisticParameterIds.Feeder,   new FeederUlStatisticsModel(feeder));
            AddParameter(parameters, StatisticParameterIds.Load,     new ElectricalLoadUlStatisticsModel(electricalLoad));
            AddParameter(parameters, StatisticParameterIds.Infeed,   new InfeedUlStatisticsModel(infeed));
        }
        catch (Exception exception)
        {
            CPDLogger.Error(exception, m_FailMessage);
        }

        // Added after the catch so a failed model build still yields an event labelled UL.
        parameters.Add(StatisticParameterIds.Standard, "UL");
        m_Statistics?.Record(StatisticEventIds.ClickedCalculate.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculate, parameters);
    }

    /// <summary>
    /// Records statistics, when a user clicked the calculate button in the
    /// FeederUl/Iec view and the cable dimensioning was not successful.
    /// </summary>
    public void RecordClickedCalculateNoResult(IFeederUl feeder, IElectricalLoadUl electricalLoad, IInfeedUl infeed)
    {
        // No Articles or Result entries here because no dimensioning result exists; only the
        // inputs are recorded.
        Dictionary<string, string> parameters = CreateParameters();

        try
        {
            AddParameter(parameters, StatisticParameterIds.Feeder,  new FeederUlStatisticsModel(feeder));
            AddParameter(parameters, StatisticParameterIds.Load,    new ElectricalLoadUlStatisticsModel(electricalLoad));
            AddParameter(parameters, StatisticParameterIds.Infeed,  new InfeedUlStatisticsModel(infeed));
        }
        catch (Exception exception)
        {
            CPDLogger.Error(exception, m_FailMessage);
        }

        // The UL label is set here; the IEC overload below uses the same event id with an IEC
        // label.
        parameters.Add(StatisticParameterIds.Standard, "UL");
        m_Statistics?.Record(StatisticEventIds.ClickedCalculateNoResult.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculateNoResult, parameters);
    }

    /// <summary>
    /// Records statistics, when a user clicked the calculate button in the
    /// FeederUl/Iec view and the cable dimensioning was not successful.
    /// </summary>
    public void RecordClickedCalculateNoResult(IFeederIec feeder, IElectricalLoadIec electricalLoad, IInfeedIec infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();

        try
        {
            AddParameter(parameters, StatisticParameterIds.Feeder,  new FeederIecStatisticsModel(feeder));
            AddParameter(parameters, StatisticParameterIds.Load,    new ElectricalLoadIecStatisticsModel(electricalLoad));
            AddParameter(parameters, StatisticParameterIds.Infeed,  new InfeedIecStatisticsModel(infeed));
        }
        catch (Exception exception)
        {
            CPDLogger.Error(exception, m_FailMessage);
        }

        // IEC counterpart of the UL no-result event above; the Standard entry is the only way to
        // tell the two apart.
        parameters.Add(StatisticParameterIds.Standard, "IEC");
        m_Statistics?.Record(StatisticEventIds.ClickedCalculateNoResult.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculateNoResult, parameters);
    }

    /// <summary>
    /// Records statistics, when a user automatically added accessories to a greatly delayed contactor.
    /// </summary>
    public void RecordAutoCreatedAccessories(IEnumerable<string> accessoryArticles)
    {
        Dictionary<string, string> parameters = CreateParameters();
        // When the sequence is null the Accessories key is omitted altogether rather than stored
        // as an empty string.
        if (accessoryArticles is not null)
        {
            // Articles are joined with commas, e.g. "A" and "B" become "A,B"; an empty sequence
            // yields an empty string.
            parameters.Add(StatisticParameterIds.Accessories, string.Join(",", accessoryArticles));
        }
        m_Statistics?.Record(StatisticEventIds.AutoCreatedCpdAccessories.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.AutoCreatedCpdAccessories, parameters);
    }

    /// <summary>
    /// Records statistics, when a user added accessories to a greatly delayed contactor.
    /// </summary>
    public void RecordUserAddedAccessories(AccessoryType accessoryType, IEnumerable<string> accessoryArticles)
    {
        Dictionary<string, string> parameters = CreateParameters();
        // The enum member name is stored, not its numeric value.
        parameters.Add(StatisticParameterIds.AccessoryType, accessoryType.ToString());
        if (accessoryArticles is not null)
        {
            parameters.Add(StatisticParameterIds.Accessories, string.Join(",", accessoryArticles));
        }
        m_Statistics?.Record(StatisticEventIds.UserAddedCpdAccessory.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.UserAddedCpdAccessory, parameters);
    }

    /// <summary>
    /// Records statistics, when a user removed accessories from a greatly delayed contactor.
    /// </summary>
    public void RecordUserRemovedAccessories(AccessoryType accessoryType)
    {
        Dictionary<string, string> parameters = CreateParameters();
        parameters.Add(StatisticParameterIds.AccessoryType, accessoryType.ToString());
        m_Statistics?.Record(StatisticEventIds.UserRemovedCpdAccessory.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.UserRemovedCpdAccessory, parameters);
    }

    /// <summary>
    /// Records statistics, when a user selects a main switch and the selection was successful.
    /// </summary>
    public void RecordMainSwitchSelected(IMainSwitchIec mainSwitch, IInfeedIec infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();

        AddParameter(parameters, StatisticParameterIds.MainSwitch, new MainSwitchIecStatisticsModel(mainSwitch));
        AddParameter(parameters, StatisticParameterIds.Infeed, new InfeedIecStatisticsModel(infeed));

        parameters.Add(StatisticParameterIds.Standard, "IEC");
        // The selection is recorded under the ClickedCalculate event id, so the MainSwitch key is
        // what separates it from a feeder calculation with the same id.
        m_Statistics?.Record(StatisticEventIds.ClickedCalculate.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculate, parameters);
    }

    /// <summary>
    /// Records statistics, when a user selects a main switch and the selection was successful.
    /// </summary>
    public void RecordMainSwitchSelected(IMainSwitchUl mainSwitch, IInfeedUl infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();

        AddParameter(parameters, StatisticParameterIds.MainSwitch, new MainSwitchUlStatisticsModel(mainSwitch));
        AddParameter(parameters, StatisticParameterIds.Infeed, new InfeedUlStatisticsModel(infeed));

        parameters.Add(StatisticParameterIds.Standard, "UL");
        m_Statistics?.Record(StatisticEventIds.ClickedCalculate.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculate, parameters);
    }

    /// <summary>
    /// Records a main switch calculation without result under the ClickedCalculateNoResult id;
    /// unlike the feeder variants, model-building errors are not caught.
    /// </summary>
    public void RecordCalculatedMainSwitchNoResult(IMainSwitchIec mainSwitch, IInfeedIec infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();

        AddParameter(parameters, StatisticParameterIds.MainSwitch, new MainSwitchIecStatisticsModel(mainSwitch));
        AddParameter(parameters, StatisticParameterIds.Infeed, new InfeedIecStatisticsModel(infeed));

        parameters.Add(StatisticParameterIds.Standard, "IEC");
        m_Statistics?.Record(StatisticEventIds.ClickedCalculateNoResult.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculateNoResult, parameters);
    }

    /// <summary>
    /// UL counterpart of the IEC no-result method above, differing only in the model types and the
    /// Standard label.
    /// </summary>
    public void RecordCalculatedMainSwitchNoResult(IMainSwitchUl mainSwitch, IInfeedUl infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();

        AddParameter(parameters, StatisticParameterIds.MainSwitch, new MainSwitchUlStatisticsModel(mainSwitch));
        AddParameter(parameters, StatisticParameterIds.Infeed, new InfeedUlStatisticsModel(infeed));

        parameters.Add(StatisticParameterIds.Standard, "UL");
        m_Statistics?.Record(StatisticEventIds.ClickedCalculateNoResult.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculateNoResult, parameters);
    }

    /// <summary>
    /// Records statistics, when a user selects a load group protector and the selection was successful.
    /// </summary>
    public void RecordLoadgroupProtectorSelected(ILoadGroupCb loadgroupProtector, ICpdInfeed infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();

        AddParameter(parameters, StatisticParameterIds.LoadgroupProtector, new LoadgroupProtectorStatisticsModel(loadgroupProtector));
        // GetInfeedStatisticsModel picks the IEC or UL model by runtime type; for any other type
        // it returns null and AddParameter adds no Infeed key.
        AddParameter(parameters, StatisticParameterIds.Infeed, GetInfeedStatisticsModel(infeed));

        // When infeed is null the Standard key is still added, with a null value; otherwise it
        // holds the text of the infeed's Standard value.
        parameters.Add(StatisticParameterIds.Standard, infeed?.Standard.ToString());
        m_Statistics?.Record(StatisticEventIds.ClickedCalculate.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculate, parameters);
    }

    /// <summary>
    /// Same entries as RecordLoadgroupProtectorSelected, recorded under the no-result event id.
    /// </summary>
    public void RecordCalculatedLoadgroupProtectorNoResult(ILoadGroupCb loadgroupProtector, ICpdInfeed infeed)
    {
        Dictionary<string, string> parameters = CreateParameters();

        AddParameter(parameters, StatisticParameterIds.LoadgroupProtector, new LoadgroupProtectorStatisticsModel(loadgroupProtector));
        AddParameter(parameters, StatisticParameterIds.Infeed, GetInfeedStatisticsModel(infeed));

        parameters.Add(StatisticParameterIds.Standard, infeed?.Standard.ToString());
        m_Statistics?.Record(StatisticEventIds.ClickedCalculateNoResult.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.ClickedCalculateNoResult, parameters);
    }

    /// <summary>
    /// Records statistics when the CPD Assistant is opened.
    /// </summary>
    public void RecordCpdAssistantOpened()
    {
        Dictionary<string, string> parameters = CreateParameters();
        m_Statistics?.Record(StatisticEventIds.CpdAssistantOpened.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.CpdAssistantOpened, parameters);
    }

    /// <summary>
    /// Records statistics for an action executed in the CPD Assistant.
    /// </summary>
    /// <param name="action"> The action description (e.g., "AddFeederIec", "CopyFeederIec", etc.). </param>
    /// <param name="standard"> The standard ("IEC" or "UL") - optional. </param>
    public void RecordCpdAssistantAction(string action, string standard = null)
    {
        Dictionary<string, string> parameters = CreateParameters();
        // The action text is added even when null, so the Action key is always present.
        parameters.Add(StatisticParameterIds.Action, action);
        // Standard is optional; when omitted the key is left out instead of being stored as null.
        if (standard != null)
        {
            parameters.Add(StatisticParameterIds.Standard, standard);
        }
        m_Statistics?.Record(StatisticEventIds.CpdAssistantActionExecuted.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.CpdAssistantActionExecuted, parameters);
    }

    public void RecordCloudProjectOpenedInDesktop(int iecInfeedsCount, int ulInfeedsCount)
    {
        // The total is the plain sum, e.g. 2 IEC and 3 UL infeeds give InfeedsCount "5".
        int sumInfeedsCount = iecInfeedsCount + ulInfeedsCount;
        var parameters = CreateParameters();
        // These keys are string literals rather than StatisticParameterIds members.
        parameters.Add("InfeedsCount", sumInfeedsCount.ToInvariantString());
        parameters.Add("IecInfeedsCount", iecInfeedsCount.ToInvariantString());
        parameters.Add("UlInfeedsCount", ulInfeedsCount.ToInvariantString());

        m_Statistics?.Record(StatisticEventIds.CloudProjectOpenedInDesktop.ToInt(), parameters);
        LogStatisticRecording(StatisticEventIds.CloudProjectOpenedInDesktop, parameters);
    }

    /// <summary>
    /// Every event starts from this, so Version is always the first key and no method may add its
    /// own Version entry.
    /// </summary>
    private static Dictionary<string, string> CreateParameters()
    {
        var parameters = new Dictionary<string, string>();
        AddVersionParameter(parameters);
        return parameters;
    }

    private static void AddVersionParameter(IDictionary<string, string> parameters)
    {
        // The value comes from CpdPluginBase.VersionName, so all events report the running plugin
        // version.
        parameters.Add("Version", CpdPluginBase.VersionName);
    }

    /// <summary>
    /// Serializes a model to JSON and stores it under the given id; a null value leaves the key out
    /// entirely rather than storing null.
    /// </summary>
    private void AddParameter<T>(IDictionary<string, string> parameters, string id, T value) where T : class
    {
        if (value is not null)
        {
            string jsonString = m_Serializer.Serialize(value, true);
            parameters.Add(id, jsonString);
        }
    }

    /// <summary>
    /// Writes the event to the CPD log; any exception here is swallowed so logging can never break
    /// the caller after the event was recorded.
    /// </summary>
    private void LogStatisticRecording(StatisticEventIds eventId, IDictionary<string, string> parameters)
    {
        try
        {
            string message = m_Serializer.Serialize(parameters).Replace("\\u0022", "\"", StringComparison.OrdinalIgnoreCase);
            // The line carries the numeric id, the enum name and the parameter JSON, so log
            // entries can be matched to recorded events.
            CPDLogger.Info($"Event (#CPD54): ({eventId.ToInt()}) {eventId} {message}");
        }
        catch (Exception)
        { }
    }

    /// <summary>
    /// Picks the IEC or UL model by the infeed's runtime type and returns null for null or any
    /// other type, which AddParameter then skips.
    /// </summary>
    private static object GetInfeedStatisticsModel(ICpdInfeed infeed)
    {
        return infeed switch
        {
            IInfeedIec infeedIec => new InfeedIecStatisticsModel(infeedIec), 
            IInfeedUl infeedUl => new InfeedUlStatisticsModel(infeedUl), 
            _ => null
        };
    }
}
