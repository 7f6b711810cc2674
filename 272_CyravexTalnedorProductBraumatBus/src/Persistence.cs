using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.Braumat.Business;

/// <summary>
/// Stores the whole configurator model as one JSON string property on the device.
/// </summary>
public class Persistence
{
   public const string DataKey = "BraumatSettings";

   private readonly IReadOnlyDevice _device;

   public Persistence(IReadOnlyDevice device)
   {
      _device = device;
   }

   public BraumatModel Load()
   {
      var json = _device.GetProperty(DataKey);

      // A missing or empty property yields a fresh default model.
      return !string.IsNullOrEmpty(json) ? JsonConvert.DeserializeObject<BraumatModel>(json) : new BraumatModel();
   }

   public void Save(BraumatModel model)
   {
      var json = JsonConvert.SerializeObject(model);
      var previousJson = _device.GetProperty(DataKey);
      // No write command is issued when the serialized model matches what is stored.
      if (json == previousJson)
      {
         return;
      }

      new PluginDelegateCommand(Save).Execute(json);
   }

   /// <summary>
   /// The same for a writer that is already inside a transaction (the graph that a transaction notification hands
   /// over), where no command of its own may open one.
   /// </summary>
   public void Save(IGraph graph, BraumatModel model)
   {
      var json = JsonConvert.SerializeObject(model);
      if (json != _device.GetProperty(DataKey))
      {
         Save(graph, (object)json);
      }
   }

   private void Save(IGraph graph, object json)
   {
      graph.GetWriter(_device).SetProperty(DataKey, (string)json);
   }
}
