using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Facts
{
  /// <summary>
  /// Contains the information about the load groups of a Et200S device which are affected by connecting load points to a electronic module or to a motor starter module.
  /// </summary>
  public class LoadGroupsEt200SFact : IFact, ILoadGroupsEt200SFact
  {
      /// <summary>
      /// The sequences are stored as passed. A lazy sequence is evaluated again on every
      /// enumeration by a rule.
      /// </summary>
      public LoadGroupsEt200SFact(Device device, IEnumerable<LoadGroupModule> loadGroupsElectronicModules, IEnumerable<LoadGroupModule> loadGroupsMotorStarter, IEnumerable<LoadGroupModule> loadGroups400V, IEnumerable<LoadGroupModule> loadGroupsSolutionLocal, IEnumerable<LoadGroupModule> loadGroupAdditionalTerminal)
      {
          Device = device;
          LoadGroupsElectronicModules = loadGroupsElectronicModules;
          LoadGroupsMotorStarter = loadGroupsMotorStarter;
          LoadGroups400V = loadGroups400V;
          LoadGroupsSolutionLocal = loadGroupsSolutionLocal;
          LoadGroupsAdditionalTerminal = loadGroupAdditionalTerminal;
      }

      /// <summary>
      /// Rules select this fact by comparing Device with the device they are checking, so one fact
      /// is expected per device.
      /// </summary>
      public Device Device { get; private set; }

      /// <summary>
      /// These load groups are connected to electronic modules.
      /// </summary>
      public IEnumerable<LoadGroupModule> LoadGroupsElectronicModules { get; private set; }

      /// <summary>
      /// These load groups are connected to motor starter modules.
      /// </summary>
      public IEnumerable<LoadGroupModule> LoadGroupsMotorStarter { get; private set; }

      /// <summary>
      /// These load groups are connected to 400 V modules.
      /// </summary>
      public IEnumerable<LoadGroupModule> LoadGroups400V { get; private set; }

      /// <summary>
      /// These load groups are connected to solution local modules.
      /// </summary>
      public IEnumerable<LoadGroupModule> LoadGroupsSolutionLocal { get; private set; }

      /// <summary>
      /// These load groups are connected to additional terminal module (Rule TerminalModuleToHigh)
      /// </summary>
      public IEnumerable<LoadGroupModule> LoadGroupsAdditionalTerminal { get; private set; }
  }
}
