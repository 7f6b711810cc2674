/*
 * Defines the possible outcomes of accessory creation and the contracts for creating accessories.
 * IAccessoriesCreators exposes a creator for each named accessory kind plus a sequence of
 * creators. Each IAccessoryCreator creates and deletes accessories of its AccessoryType for a
 * feeder in a graph, and lists their articles or order numbers from a load feeder group. It also
 * tests whether accessories are possible, compatible with another type, in conflict, or connected
 * to a device. IFuseHolderCreator adds creation from a fuse device, an order number and a fuse
 * count, and lists fuse holders.
 */
using Siemens.Dalrilin.CPD.Product.Objects.Fuse;
using Siemens.Dalrilin.CPD.Common.Models;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public enum AccessoryCreationStatus
    {
        NothingCreated,
        AccessoryCreated,
        AccessoryCreatedWithPossibleConflict
    }
    
    public interface IAccessoriesCreators
    {
        IAccessoryCreator LinkModuleCreator { get; }
        IAccessoryCreator StandaloneSupportCreator { get; }
        IAccessoryCreator MountingKitCreator { get; }
        IAccessoryCreator WiringKitCreator { get; }
        IAccessoryCreator TerminalBlockCreator { get; }
        IAccessoryCreator BusBarAdapterCreator { get; }
        IFuseHolderCreator FuseHolderCreator { get; }
        IEnumerable<IAccessoryCreator> All { get; }
    }

    public interface IAccessoryCreator
    {
        AccessoryType AccessoryType { get; }

        AccessoryCreationResult CreateAccessories(IFeederCommon feeder, IGraph graph);
        IEnumerable<string> GetArticleMlfbs(IReadOnlyGroup loadFeederGroup);
        IEnumerable<IReadOnlyArticle> GetArticles(IReadOnlyGroup loadFeederGroup);
        void DeleteAccessories(IFeederCommon feeder, IGraph graph);
        bool AreAccessoriesPossible(IFeederCommon feeder);
        bool AreAccessoriesCompatibleWith(IFeederCommon feeder, AccessoryType accessoryTypeToTest);
        bool HasAccessoriesConflict(IFeederCommon feeder, IGraph graph);
        bool IsDeviceConnectedToAccessory(IFeederCommon feeder, IReadOnlyDevice device, IGraph graph);
    }
    
    public interface IFuseHolderCreator : IAccessoryCreator
    {
        AccessoryCreationResult CreateAccessoryFromMlfb(IReadOnlyDevice fuseDevice, string mlfb, int numberOfFuses, IGraph graph);
        IEnumerable<IFuseHolder> GetAllFuseHolders();
    }
}
