using Shared.Cable.DomainModel;

namespace Shared.Cable.DomainServices.CableGeneralDataProvider
{
  /// <summary>
  ///   Defines a provider of general cable data.
  /// </summary>
  public interface ICableGeneralDataProvider
  {
    /// <summary>
    /// Looks up general data for a base cable by its order number. Base, extension and adapter
    /// cables each have their own method, so pass the number to the method for its cable kind.
    /// </summary>
    CableGeneralData GetBaseCableGeneralData(string cableOrderNumber);

    /// <summary>
    /// Looks up general data for an extension cable by its order number.
    /// </summary>
    CableGeneralData GetExtensionCableGeneralData(string cableOrderNumber);

    /// <summary>
    /// Looks up general data for an adapter cable by its order number.
    /// </summary>
    CableGeneralData GetAdapterCableGeneralData(string cableOrderNumber);
  }
}
