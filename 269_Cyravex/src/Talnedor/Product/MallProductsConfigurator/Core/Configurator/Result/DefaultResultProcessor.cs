/*
 * Turns raw configurator output into a DtConfigurationResultArgument and applies it to a device.
 * Parse finds exactly one config block with a regex, strips the "ns1:" prefix so plain XML names
 * work, and parses it into an XElement. The extract helpers then read the save data, the ordered
 * items (order number, quantity, user input rows and kag names), the completion status and the
 * material. ProcessResult then passes these values to CreateOrUpdateMallProductsArticleCommand for
 * the device before returning them. If the text does not hold exactly one block the result is null
 * and no command runs; malformed XML surfaces as MallProductsConfiguratorException.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result
{
  internal class DefaultResultProcessor : IResultProcessor
  {
    /// <summary>
    /// The lazy [\s\S]*? crosses line breaks but stops at the nearest closing tag, so each config
    /// element is matched separately.
    /// </summary>
    private const string ConfigPattern = @"<ns1:config[\s\S]*?</ns1:config>";
    /// <summary>
    /// Normalize removes every "ns1:" occurrence, in text as well as tags, so later lookups use
    /// bare names such as "config".
    /// </summary>
    private const string DtNamespace = @"ns1";

    /// <summary>
    /// Returns null without running the command when parsing yields nothing.
    /// </summary>
    public DtConfigurationResultArgument ProcessResult(string result, Device forDevice)
    {
      var resultData = Parse(result);

      if (resultData == null)
      {
        return null;
      }

      // Runs before the return, so the article is created or updated even if the caller ignores
      // the returned value.
      Process(resultData, forDevice);
      return resultData;
    }

    private static void Process(DtConfigurationResultArgument resultData, Device device)
    {
      var createCommand = new CreateOrUpdateMallProductsArticleCommand
      {
        CurrentDevice = device,
        ExtractedMlfbs = resultData.ExtractedMlfbs,
        ExtractedSaveData = resultData.ExtractedSaveData,
        IsCompleted = resultData.IsCompleted,
        Kmat = resultData.Kmat
      };
      // All input travels in the command's properties; the execute parameter is unused here.
      createCommand.Execute(null);
    }

    private struct XmlAttributes
    {
      public const string Quantity = "quantity";
      public const string OrderNumber = "ordernumber";
      public const string KagName = "kagname";
      public const string LineType = "type";
      public const string Status = "status";
      public const string Kmat = "material";
    }

    private struct XmlNodes
    {
      public const string SaveData = "savedata";
      public const string Mlfb = "mlfb";
      public const string ELine = "ezeile";
      public const string Kag = "kag";
      public const string Config = "config";
    }


    /// <summary>
    /// A null result becomes an empty string, which has no match. With zero or two or more config
    /// blocks, Count is not 1 and null is returned.
    /// </summary>
    private static DtConfigurationResultArgument Parse(string result)
    {
      var matches = Regex.Matches(result ?? string.Empty, ConfigPattern, RegexOptions.RightToLeft);
      if (matches.Count != 1)
      {
        return null;
      }

      var data = ParseXml(matches[0].Value);
      if (data == null)
      {
        return null;
      }

      // ToList runs the lazy mlfb query once, here, so later reads of ExtractedMlfbs do not
      // re-walk the XML.
      return new DtConfigurationResultArgument
      {
        ExtractedSaveData = ExtractSaveData(data),
        ExtractedMlfbs = ExtractMlfbs(data).ToList(),
        IsCompleted = ExtractIsComplete(data),
        Kmat = ExtractKmat(data)
      };
    }

    /// <summary>
    /// Takes the first savedata element in document order, root included; a missing element and
    /// empty text both give null.
    /// </summary>
    private static string ExtractSaveData(XElement data)
    {
      var saveDataElement = data?.DescendantsAndSelf(XmlNodes.SaveData).FirstOrDefault();
      if (saveDataElement == null)
      {
        return null;
      }

      var saveData = saveDataElement.Value;
      if (!string.IsNullOrEmpty(saveData))
      {
        return saveData;
      }

      return null;
    }

    /// <summary>
    /// Each mlfb element in the tree, nested ones included, becomes at most one item. Its order
    /// number and quantity come from the first mlfb in its own subtree with a non-empty order
    /// number and a non-zero quantity. For example, ordernumber="X" quantity="2" gives Mlfb "X",
    /// Quantity 2. quantity="abc" parses to 0, so that element is dropped. User inputs and kag
    /// names are read from the same element's subtree.
    /// </summary>
    private static IEnumerable<DtMlfb> ExtractMlfbs(XElement data)
    {
      return ExtractMlfbsData(data)
        .Select(mlfbData =>
        {
          // When nothing qualifies, FirstOrDefault yields (null, 0), which the next Where removes.
          var (mlfb, quantity) = FilterMlfbsWithQuantity(mlfbData).FirstOrDefault();
          return (dataElement: mlfbData, mlfb, quantity);
        })
        .Where(orderItem => !string.IsNullOrEmpty(orderItem.mlfb))
        .Select(orderItem => new DtMlfb
        {
          Mlfb = orderItem.mlfb,
          UserInputs = ExtractEcRowsData(orderItem.dataElement),
          ZOptions = ExtractZOptions(orderItem.dataElement),
          Quantity = orderItem.quantity
        });
    }

    private static IEnumerable<XElement> ExtractMlfbsData(XElement data)
    {
      return data?.DescendantsAndSelf(XmlNodes.Mlfb) ?? Enumerable.Empty<XElement>();
    }

    private static IEnumerable<(string mlfb, int quantity)> FilterMlfbsWithQuantity(XElement data)
    {
      return (data?.DescendantsAndSelf(XmlNodes.Mlfb) ?? Enumerable.Empty<XElement>())
        .Select(mlfbElement => (mlfb: ExtractMlfb(mlfbElement), quantity: ExtractQuantity(mlfbElement)))
        .Where(element => !string.IsNullOrEmpty(element.mlfb) && element.quantity != 0);
    }

    /// <summary>
    /// A missing attribute reads as "0" and unparsable text gives 0. Negative numbers such as "-1"
    /// parse and are kept, because only 0 is filtered out.
    /// </summary>
    private static int ExtractQuantity(XElement mlfbElement)
    {
      var quantityString = mlfbElement.Attribute(XmlAttributes.Quantity)?.Value ?? "0";
      return !int.TryParse(quantityString, out var quantity) ? 0 : quantity;
    }

    /// <summary>
    /// An empty string rather than null marks a missing order number, and it fails the
    /// IsNullOrEmpty checks.
    /// </summary>
    private static string ExtractMlfb(XElement mlfbElement)
    {
      return mlfbElement.Attribute(XmlAttributes.OrderNumber)?.Value ?? string.Empty;
    }

    /// <summary>
    /// Keeps each ezeile element whose kagname and type attributes are both non-empty. UserText is
    /// the element's full text, which may be empty.
    /// </summary>
    private static IEnumerable<DtUserInput> ExtractEcRowsData(XElement data)
    {
      return (data?.DescendantsAndSelf(XmlNodes.ELine) ?? Enumerable.Empty<XElement>())
        .Select(eLineElement => (
          userText: eLineElement.Value,
          kagName: eLineElement.Attribute(XmlAttributes.KagName)?.Value,
          lineType: eLineElement.Attribute(XmlAttributes.LineType)?.Value
        ))
        .Where(element => !string.IsNullOrEmpty(element.kagName) && !string.IsNullOrEmpty(element.lineType))
        .Select(element =>
          new DtUserInput
          {
            UserText = element.userText,
            KagName = element.kagName,
            RowType = DtUserInput.Convert(element.lineType)
          }
        );
    }

    /// <summary>
    /// Collects the kagname of every kag element in the subtree, skipping missing or empty ones;
    /// duplicates are kept.
    /// </summary>
    private static IEnumerable<string> ExtractZOptions(XElement data)
    {
      return (data?.DescendantsAndSelf(XmlNodes.Kag) ?? Enumerable.Empty<XElement>())
        .Select(kagElement => kagElement.Attribute(XmlAttributes.KagName)?.Value)
        .Where(kagName => !string.IsNullOrEmpty(kagName));
    }


    /// <summary>
    /// Exact, case-sensitive comparison; a missing status attribute gives false.
    /// </summary>
    private static bool ExtractIsComplete(XElement data)
    {
      return ExtractStatus(data) == "complete";
    }

    /// <summary>
    /// Relies on the "ns1:" prefix having been removed; the parsed root is the config element, so
    /// it is found first.
    /// </summary>
    private static string ExtractStatus(XElement data)
    {
      return data?.DescendantsAndSelf("config").FirstOrDefault()?.Attribute(XmlAttributes.Status)?.Value;
    }

    private static string ExtractKmat(XElement data)
    {
      return data?.DescendantsAndSelf("config").FirstOrDefault()?.Attribute(XmlAttributes.Kmat)?.Value;
    }

    /// <summary>
    /// Null input returns null, which Parse treats as no result.
    /// </summary>
    private static XElement ParseXml(string data)
    {
      if (data == null)
      {
        return null;
      }

      try
      {
        // data is reassigned, so the exception message shows the normalized text that failed to
        // parse.
        data = Normalize(data);
        return XElement.Parse(data);
      }
      catch (Exception ex)
      {
        // Wraps every failure, including XML syntax errors, with the offending data attached.
        throw new MallProductsConfiguratorException("could not convert data to 'System.Xml.Linq.XElement'\r\nData: " + data, ex);
      }
    }

    /// <summary>
    /// Empty input becomes null, which XElement.Parse rejects, so it ends as the wrapped exception
    /// above.
    /// </summary>
    private static string Normalize(string data)
    {
      if (!string.IsNullOrEmpty(data))
      {
        return data.Replace(DtNamespace + ":", string.Empty);
      }

      return null;
    }
  }
}
