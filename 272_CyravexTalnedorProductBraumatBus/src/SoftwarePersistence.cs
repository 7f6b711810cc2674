/*
 * Maps a software order list to the device's articles and back. Load builds one entry for each
 * article that has both a non-blank Mlfb property and a non-blank ProposedOrderQuantity property.
 * Save replaces all articles with one per list entry, each carrying its quantity.
 */
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Software;

namespace Cyravex.Talnedor.Product.Braumat.Business;

public class SoftwarePersistence
{
   private const string Mlfb = nameof(Mlfb);
   private const string ProposedOrderQuantity = nameof(ProposedOrderQuantity);

   private readonly IReadOnlyDevice _device;

   public SoftwarePersistence(IReadOnlyDevice device)
   {
      _device = device;
   }

   public SoftwareDeviceModel Load()
   {
      var model = new SoftwareDeviceModel();

      foreach (var article in _device.GetArticles())
      {
         var mlfb = article.GetProperty(Mlfb);
         var quantityAsString = article.GetProperty(ProposedOrderQuantity);
         // A blank quantity counts as 0, but the check below skips such articles anyway. A
         // non-numeric quantity makes int.Parse throw FormatException, which aborts the whole
         // load.
         var quantity = string.IsNullOrWhiteSpace(quantityAsString) ? 0 : int.Parse(quantityAsString);

         if (!string.IsNullOrWhiteSpace(mlfb) && !string.IsNullOrWhiteSpace(quantityAsString))
         {
            model.SoftwareList.Add(new DeviceSoftware { Mlfb = mlfb, Quantity = quantity });
         }
      }

      return model;
   }

   public void Save(SoftwareDeviceModel model)
   {
      new PluginDelegateCommand(Save).Execute(model);
   }

   /// <summary>
   /// The same for a writer that is already inside a transaction (the graph that a command hands over).
   /// </summary>
   public void Save(IGraph graph, SoftwareDeviceModel model) => Save(graph, (object)model);

   private void Save(IGraph graph, object softwareDeviceModel)
   {
      var device = graph.GetWriter(_device);
      var softwareModel = (SoftwareDeviceModel)softwareDeviceModel;

      // ToList takes a snapshot of the articles first, so removing them does not change the
      // collection being enumerated.
      foreach (var article in device.GetArticles().ToList())
      {
         device.Remove(article);
      }

      foreach (var software in softwareModel.SoftwareList)
      {
         device.CreateArticle(software.Mlfb).SetProperty(ProposedOrderQuantity, software.Quantity.ToString());
      }
   }
}
