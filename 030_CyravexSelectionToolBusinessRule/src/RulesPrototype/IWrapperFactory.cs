/*
 * Entry point from which rules get wrapped views of the solution, with one method per device
 * family plus one for networks. Each method returns a sequence of the interface for that family. A
 * rule picks the family it checks and works through the members that interface and its bases
 * expose.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Al;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200EcoPN;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.GeneralDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.IoLink;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Network;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.S7Logo;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Sentron;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype;

internal interface IWrapperFactory
{
    IEnumerable<IGeneralDevice> GeneralDevices();
    IEnumerable<IEt200AlDevice> Et200Als();
    IEnumerable<IEt200IspDevice> Et200Isps();
    /// <summary>
    /// Each IEt200SpDevice combines the interface-module, ET200SP base, ISiplusExtremeDevice and
    /// property views with its own address-space and energy-meter values.
    /// </summary>
    IEnumerable<IEt200SpDevice> Et200Sps();
    IEnumerable<IEt200BlDevice> Et200Bls();
    IEnumerable<IEt200ProDevice> Et200Pros();
    /// <summary>
    /// ET200SP HA devices come from this separate method, though they share IEt200SpBaseDevice with
    /// the wrappers from Et200Sps.
    /// </summary>
    IEnumerable<IEt200SpHaDevice> Et200SpHas();
    IEnumerable<IEt200MpDevice> Et200Mps();
    IEnumerable<IEt200EcoPnDevice> Et200EcoPns();
    IEnumerable<IIoLinkDevice> IoLinks();
    IEnumerable<IS71500DriveControllerDevice> S71500DriveControllers();
    IEnumerable<IS71500Device> S71500s();
    IEnumerable<IScalanceXm400Device> ScalanceXm400s();
    IEnumerable<ISentronDevice> SentronDevices();
    IEnumerable<ISiplusRicDevice> SiplusRics();
    IEnumerable<IS7LogoDevice> S7LogoDevices();
    /// <summary>
    /// Networks are not devices here; each INetwork reaches its devices through ConnectedDevices.
    /// </summary>
    IEnumerable<INetwork> Networks();
}
