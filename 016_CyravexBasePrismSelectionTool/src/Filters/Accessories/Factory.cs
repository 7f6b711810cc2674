/*
 * Picks the concrete accessory calculator or accessory type filter for a device-type string or an
 * accessory-group id, using exact string matches in two switch statements. Each call builds a new
 * instance and passes it only the services that its constructor takes. Ids that match no case get
 * the shared Default class. Two static flags record whether the most recent call of each kind fell
 * back to Default. Because the flags are static, every Factory instance reads and writes the same
 * pair, so a caller must read a flag right after its own call.
 */
using Cyravex.Business.SelectionTool.Model;
using System;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories
{
    /// <summary>
    /// Creates an instance of IAccessoryCalculator and IAccessoryTypeFilter according to given DeviceType and AccessoryGroupId.
    /// When a DeviceType is given, it creates an AccessoryCalculator that corresponds to that given deviceType and returns it. If no specific calculator exists, returns the default one.
    /// When an AccessoryGroup is given, it creates an AccessoryTypeFilter that corresponds to that given AccessoryGroup and returns it. If no specific filter exists, returns the default one.
    /// </summary>
    public sealed class Factory : IAccessoryFilterFactory
    {
        /// <summary>
        /// Static and written by every GetAccessoriesCalculator call that gets past the null
        /// checks, so it shows the outcome of the latest such call from any Factory instance. It is
        /// true only when that call ended in the default branch.
        /// </summary>
        public static bool IsDefaultCalculator { get; private set; }
        
        /// <summary>
        /// Static counterpart for GetAccessoriesFilter. Every call writes it, so it is true only
        /// while the latest call matched no known accessory group id.
        /// </summary>
        public static bool IsDefaultFilter { get; private set; }

        /// <summary>
        /// Returns a related AccessoryCalculator according to selected device type. 
        /// If a related AccessoryCalculator does not exist, it returns the default calculator instance.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="productService"></param>
        /// <param name="groupService"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public IAccessoryCalculator GetAccessoriesCalculator(string deviceType, IProductService productService, IGroupService groupService)
        {
            // Both null checks run before the flag is reset, so a call that throws here leaves
            // IsDefaultCalculator as the earlier call left it.
            ArgumentNullException.ThrowIfNull(productService);
            ArgumentNullException.ThrowIfNull(groupService);
            // Cleared first so that a matched device type reports false; only the default branch
            // sets it back to true.
            IsDefaultCalculator = false;

            // Matching is exact and case-sensitive. A null deviceType matches no constant case and
            // lands in default, so it yields the Default calculator instead of throwing.
            switch (deviceType)
            {
                // Both device types fall through to the same calculator, so "ET200_MP" and
                // "S7_1500" get identical behaviour.
                case "S7_1500":
                case "ET200_MP":
                    return new S71500Et200Mp(groupService);
                // Like the S7-1500 calculator, this one receives only groupService.
                case "S7_400":
                    return new S7400(groupService);
                default:
                    // Set before returning, so a caller can tell a fallback apart from a real
                    // match.
                    IsDefaultCalculator = true;
                    // The fallback takes no services, so the arguments checked above are not
                    // passed on in this case.
                    return new Default();
            }
        }

        /// <summary>
        /// Returns a related AccessoryTypeFilter according to selected accessory group. 
        /// If a related AccessoryTypeFilter does not exist, it returns the default filter instance.
        /// </summary>
        /// <param name="accessoryGroupId"></param>
        /// <param name="productService"></param>
        /// <param name="groupService"></param>
        /// <param name="kinPlusFilter"></param>
        /// <param name="motionInterpreterFilter"></param>
        /// <param name="memoryCardFilter"></param>
        /// <returns></returns>
        public IAccessoryTypeFilter GetAccessoriesFilter(string accessoryGroupId, IProductService productService, IGroupService groupService, IKinPlusFilter kinPlusFilter,
            IMotionInterpreterFilter motionInterpreterFilter, IMemoryCardFilter memoryCardFilter)
        {
            // There are no null checks on the arguments in this method; they are forwarded to the
            // chosen constructor as given. The flag is cleared first, so only the default branch
            // leaves it true.
            IsDefaultFilter = false;

            // Exact, case-sensitive matching on the group id. A null id goes to default and
            // returns the Default filter.
            switch (accessoryGroupId)
            {
                case "ET200_PRO_PlugSet":
                    return new PlugsEt200Pro(productService);
                case "ET200_PRO_Terminalmodule_EM_3":
                    return new Et200ProProfinetImEm3(productService);
                case "ET200_PRO_Terminalmodule_EM_2":
                    // This filter gets only the memory-card helper, not the KinPlus or
                    // motion-interpreter helpers.
                    return new Et200ProProfinetImEm2(productService, memoryCardFilter);
                case "ET200_PRO_Terminalmodule_EM_17":
                case "S7_1500_MicroMemoryCard":
                case "S7_1500_MicroMemoryCard_without_Runtime":
                case "S7_1500_MicroMemoryCard_without_Runtime_HCPU":
                case "S7_1500_MicroMemoryCard_MFP":
                case "S7_1500_DriveController_Sinamic":
                    // Every id in this block shares one filter type. It receives all three helper
                    // filters, as do the CpuSiplus, BusAdapterCpuLwlSiplus and
                    // SiplusOpenControllerEt200Sp branches.
                    return new MemoryCardCpu(productService, kinPlusFilter, motionInterpreterFilter, memoryCardFilter);
                case "ET200_SP_AccessoryGroup_CPU":
                case "ET200_SP_AccessoryGroup_OpenController_6BusAdapters":
                    return new CpuSiplus(productService, kinPlusFilter, motionInterpreterFilter, memoryCardFilter);
                case "ET200_SP_AccessoryGroup_CPU_LWL":
                    return new BusAdapterCpuLwlSiplus(productService, kinPlusFilter, motionInterpreterFilter, memoryCardFilter);
                case "ET200_AccessoryGroup_BaseUnit_15mm":
                    return new BaseUnit15Mm(productService, groupService);
                case "ET200_AccessoryGroup_BaseUnit_Digital":
                case "ET200_AccessoryGroup_BaseUnit_B1":
                case "ET200_AccessoryGroup_BaseUnit_F0":
                case "ET200_AccessoryGroup_BaseUnit_Analog":
                case "ET200_AccessoryGroup_BaseUnit_IOLink":
                case "ET200_AccessoryGroup_BaseUnit_Analog_Thermo":
                case "ET200_AccessoryGroup_BaseUnit_Digital_Relay":
                case "ET200_SP_AccessoryGroup_BaseUnit_D0":
                case "ET200_SP_AccessoryGroup_BaseUnit_C0":
                case "ET200_M_SIWAREX_WP321":
                case "ET200_AccessoryGroup_BaseUnit_20mm_Pulse":
                case "ET200_AccessoryGroup_BaseUnit_Digital_Relay_2":
                    // Twelve base-unit group ids share this filter, which needs both the product
                    // service and the group service.
                    return new Et200SpAccessoryGroupBaseUnitAccessoryTypeFilterBase(productService, groupService);
                case "ET200_SP_AccessoryGroup_BaseUnit_U0":
                    // U0 base units get their own subclass-style filter rather than the shared
                    // base-unit filter above.
                    return new Et200SpAccessoryGroupBaseUnitU0AccessoryTypeFilter(productService, groupService);
                case "ET200SP_MotorStarter_FailSafe":
                case "ET200_SP_AccessoryGroup_BaseUnit_PotDis":
                case "ET200_AccessoryGroup_BaseUnit_D0_SIPLUS_RAIL":
                case "ET200_AccessoryGroup_BaseUnit_20mm":
                case "ET200_AccessoryGroup_BaseUnit_30mm": 
                case "ET200_AccessoryGroup_BaseUnit_20mm_Reserve":
                case "ET200_AccessoryGroup_BaseUnit_Motorstarter":
                case "ET200_SP_AccessoryGroup_BaseUnit_C0_C1":
                case "ET200SP_MotorStarter":
                    // A second shared base-unit filter covers nine ids, including both
                    // motor-starter groups.
                    return new BaseUnitAccessoryTypeFilterBase(productService, groupService);
                case "ET200SP_EStarter":
                    return new EStarterAccessoryTypeFilter(productService, groupService);
                case "ET200_SP_AccessoryGroup_CP":
                    return new BusAdapterAccessoryTypeFilterBase(productService);
                case "ET200_AccessoryGroup_BaseUnit_Failsafe_Motorstarter":
                    return new FailsafeMotorstarterBaseUnitAccessoryTypeFilterBase(productService, groupService);
                case "ET200_ECOPN_Terminalmodule":
                    // This filter and CpusS71200 take no services at all.
                    return new TerminalModuleEt200EcoPn();
                case "ET200_ISP_TerminalModul_PS24V":
                case "ET200_ISP_TerminalModul_PS230V":
                case "ET200_ISP_TerminalModul_EM":
                case "ET200_ISP_TerminalModul_IM":
                case "ET200_ISP_TerminalModul_RO":
                    return new TerminalModuleEt200Isp(productService);
                case "ET200S_Terminal_Electronic_Siplus_Block":
                case "ET200S_Terminal_Electronic_30mm":
                case "ET200S_Terminal_Electronic_30mm_Block":
                case "ET200S_Terminal_Electronic_Additional":
                case "ET200S_Terminal_Electronic_AiTc_Block":
                case "ET200S_Terminal_Electronic_Block":
                case "ET200S_Terminal_Electronic_Universal":
                case "ET200S_Terminal_MotorstarterReverseFailsafe":
                case "ET200S_Terminal_MotorstarterReverseStandard":
                case "ET200S_Terminal_MotorstarterDirectHighFeature":
                case "ET200S_Terminal_MotorstarterDirectFailsafe":
                case "ET200S_Terminal_MotorstarterDirectStandard":
                case "ET200S_Terminal_PowerMotorstarterF3_F4":
                case "ET200S_Terminal_Electronic":
                case "ET200S_Terminal_MotorstarterReverseHighFeature":
                case "ET200S_Terminal_Electronic_UniversalAdditional":
                case "ET200S_Terminal_Electronic_UniversalAdditional_Block":
                case "ET200S_Terminal_Electronic_UniversalAdditional_Siplus":
                case "ET200S_Terminal_Electronic_UniversalAdditional_Siplus_Block":
                    // All ET200S terminal ids, electronic modules and motor starters alike, map to
                    // one terminal-module filter.
                    return new TerminalModuleEt200S(productService, groupService);
                case "ET200AL_AccessoryGroup":
                    return new ModulesEt200Al(productService);
                case "S71200_AccessoryGroup_MemoryCard_SignalBoard_SIPLUS":
                    return new CpusS71200();
                case "ET200_SP_AccessoryGroup_OpenController":
                    return new SiplusOpenControllerEt200Sp(productService, kinPlusFilter, motionInterpreterFilter, memoryCardFilter);
                case "ET200_AccessoryGroup_BusAdapter_ST":
                    return new Et200SpImAccessoryGroupBusAdapterSt(productService);
                case "ET200_AccessoryGroup_BusAdapter_StrainRelief":
                    return new Et200SpAccessoryGroupBusAdapterStrainRelief(productService);
                case "ET200_SP_ILM_Cables":
                    return new Et200SpIlmCables(productService);
                case "ET200_SP_HA_Terminalblock_HNP":
                case "ET200_SP_HA_Terminalblock_HPH":
                case "ET200_SP_HA_Terminalblock_K":
                case "ET200_SP_HA_Terminalblock_HMNP_Red":
                case "ET200_SP_HA_Terminalblock_KLRS_Red":
                case "ET200_SP_HA_Terminalblock_HMN_Red":
                case "ET200_SP_HA_Terminalblock_HN":
                    // Seven HA terminal-block ids share one filter; FHN_Red is matched separately
                    // below.
                    return new TerminalblockEt200SpHa(productService);
                case "ET200_SP_HA_Terminalblock_FHN_Red":
                    return new TerminalblockEt200SpHaFhnRed(productService);
                case "SIDOOR_Motors":
                    return new SidoorMotors(productService);
                case "S7_400_MicroMemoryCard":
                    return new CpuS7400(productService);
                case "ET200_MP_S7_1500_FrontConnector":
                    return new Et200MpS71500Module(productService);
                default:
                    // Any unlisted id, including a misspelled one, falls back silently. Callers
                    // can only detect this through IsDefaultFilter.
                    IsDefaultFilter = true;
                    return new Default();
            }
        }
    }
}
