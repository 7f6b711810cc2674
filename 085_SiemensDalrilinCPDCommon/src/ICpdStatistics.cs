/*
 * Records usage statistics of the CPD assistant. Each method takes the data of one user action,
 * such as a calculation, a created infeed or load feeder, an accessory change or a switch
 * selection, and returns void. Most actions have an IEC and a UL overload that differ only in
 * their standard-specific types.
 */
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface ICpdStatistics
    {
        void RecordAutoCreatedAccessories(IEnumerable<string> accessoryArticles);

        /// <summary>
        /// Pairs with RecordClickedCalculateNoResult, which takes the same feeder, load and infeed
        /// but no articles string or saving result.
        /// </summary>
        void RecordClickedCalculate(string articles, CableDimensioningSavingResult result, string loadFeederName, IFeederIec feeder, IElectricalLoadIec electricalLoad, IInfeedIec infeed);

        void RecordClickedCalculate(string articles, CableDimensioningSavingResultUl result, string loadFeederName, IFeederUl feeder, IElectricalLoadUl electricalLoad, IInfeedUl infeed);

        void RecordClickedCalculateNoResult(IFeederUl feeder, IElectricalLoadUl electricalLoad, IInfeedUl infeed);

        void RecordClickedCalculateNoResult(IFeederIec feeder, IElectricalLoadIec electricalLoad, IInfeedIec infeed);

        void RecordCopyPastedLoadFeeder(string source, int loadFeederCountInInfeed, string standard);

        void RecordCreatedCpdReport();

        void RecordCreatedInfeed(IInfeedIec infeed);

        void RecordCreatedInfeed(IInfeedUl infeed);

        void RecordCreatedLoadFeeder(string source, int loadFeederCountInInfeed, string standard);

        void RecordUserAddedAccessories(AccessoryType accessoryType, IEnumerable<string> accessoryArticles);

        void RecordUserRemovedAccessories(AccessoryType accessoryType);

        void RecordMainSwitchSelected(IMainSwitchIec mainSwitch, IInfeedIec infeed);

        void RecordMainSwitchSelected(IMainSwitchUl mainSwitch, IInfeedUl infeed);

        void RecordCalculatedMainSwitchNoResult(IMainSwitchIec mainSwitch, IInfeedIec infeed);

        void RecordCalculatedMainSwitchNoResult(IMainSwitchUl mainSwitch, IInfeedUl infeed);

        /// <summary>
        /// Unlike the main switch events, the load group protector events have no IEC and UL
        /// overloads and take the standard-neutral ICpdInfeed.
        /// </summary>
        void RecordLoadgroupProtectorSelected(ILoadGroupCb loadgroupProtector, ICpdInfeed infeed);

        void RecordCalculatedLoadgroupProtectorNoResult(ILoadGroupCb loadgroupProtector, ICpdInfeed infeed);

        void RecordCpdAssistantOpened();

        /// <summary>
        /// standard defaults to null, so callers may leave it out.
        /// </summary>
        void RecordCpdAssistantAction(string action, string standard = null);

        void RecordCloudProjectOpenedInDesktop(int iecInfeedsCount, int ulInfeedsCount);
    }
}
