/*
 * Reads a software-controller-to-IPC mapping from XML once, in the static constructor, and exposes
 * it through Mappings. Each Mapping element pairs the Mlfb attributes of its SoftwareController
 * children with a list of IPCs. Each IPC holds component entries with optional OK, W and F states.
 * The file path joins the application base directory, the configured data folder and a fixed
 * relative path. The configuration comes from the service locator, which must be set up before the
 * class is first used.
 */
using Cyravex.Business.Configuration;
using Cyravex.ServiceLocation;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Business.SelectionTool.Specific.Controller.S71500
{
  public static class SoftwareControllerIpcMapper
  {
    const string MappingFile = @"Controller\SoftwareControllerIpcMapping.xml";


    static SoftwareControllerIpcMapper()
    {
      // Any exception thrown here surfaces as a TypeInitializationException, and every later use
      // of the class fails the same way.
      LoadMappings();
    }


    public static IReadOnlyList<SoftwareControllerIpcMapping> Mappings
    {
      get;
      private set;
    }


    static void LoadMappings()
    {
      var mappings = new List<SoftwareControllerIpcMapping>();

      var configuration = ServiceLocator.Current.GetInstance<IConfiguration>();
      var doc = XDocument.Load(Path.Combine(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, configuration.DataFolderPath), MappingFile));
      var mappingElements = doc.Element(@"Mappings")?.Elements(@"Mapping");
      // Without a Mappings root with Mapping children, Mappings is null rather than empty, so
      // callers must handle null.
      if (mappingElements is null)
      {
        Mappings = null;
        return;
      }

      foreach (var mappingElement in mappingElements)
      {
        var mapping = new SoftwareControllerIpcMapping();
        var softwareControllers = mappingElement.Element(@"AnySelected")?
                                                .Elements(@"SoftwareController");
        // A Mapping lacking either AnySelected or Available is skipped entirely.
        if (softwareControllers is null)
          continue;

        // The Select is deferred and is re-evaluated against the XML elements on each enumeration.
        // A missing Mlfb attribute yields a null entry.
        mapping.SoftwareControllerMlfbs = softwareControllers.Select(s => s.Attribute(@"Mlfb")?.Value);

        var ipcElements = mappingElement.Element(@"Available")?
                                        .Elements(@"Ipc");
        if (ipcElements is null)
          continue;

        var ipcs = ipcElements.Select(GetIpc).ToList();
        mapping.FittingIpcs = ipcs;
        mappings.Add(mapping);
      }

      Mappings = mappings;
    }


    static Ipc GetIpc(XElement ipcElement)
    {
      var ipc = new Ipc
      {
        DeviceTypeId = ipcElement.Attribute(@"DeviceTypeId")?.Value,
        MinRequirementsMlfb = ipcElement.Attribute(@"MinRequirementsMlfb")?.Value
      };

      var components = new List<IpcComponent>();

      // Every child element of an Ipc becomes a component, whatever its name.
      foreach (var element in ipcElement.Elements())
      {
        var component = new IpcComponent();
        // A missing or unparsable DigitIndex leaves 0, because TryParse sets the out value to 0 on
        // failure.
        int.TryParse(element.Attribute(@"DigitIndex")?.Value, out var digitIndex);
        component.DigitIndex = digitIndex;
        // A state whose element is absent is left at its default.
        var ok = element.Element(@"OK");
        if (ok is not null)
        {
          component.OkState = GetState(ok);
        }

        var war = element.Element(@"W");
        if (war is not null)
        {
          component.WarningState = GetState(war);
        }

        var err = element.Element(@"F");
        if (err is not null)
        {
          component.ErrorState = GetState(err);
        }

        components.Add(component);
      }

      ipc.Components = components;
      return ipc;
    }


    static IpcState GetState(XElement stateElement)
    {
      var state = new IpcState
      {
        TextId = stateElement.Attribute(@"TextId")?.Value,
        Digits = stateElement.Attribute(@"Digits")?.Value.Split(',')?.ToList()
      };

      return state;
    }
  }


  /// <summary>
  /// One entry of the mapping: the controller Mlfbs of its AnySelected element and the IPCs listed
  /// as available for them.
  /// </summary>
  public class SoftwareControllerIpcMapping
  {
    public IEnumerable<string> SoftwareControllerMlfbs
    {
      get;
      set;
    }

    public IReadOnlyList<Ipc> FittingIpcs
    {
      get;
      set;
    }
  }
}
