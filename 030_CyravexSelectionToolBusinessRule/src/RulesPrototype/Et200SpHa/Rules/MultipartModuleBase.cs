/*
 * Supplies stateless static helpers shared by the multipart rules. Article-group tests decide
 * whether a module is periphery and whether it is a left or right half. Article-number and
 * terminal-block comparisons decide whether two halves pair, and slot arithmetic decides
 * adjacency. All data comes from the modules passed in.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal class MultipartModuleBase
    {
        /// <summary>
        /// A left half carries a multipart accessory that is not a pseudo article, and a right half
        /// (next line) carries one that is; a module carrying both kinds counts as both.
        /// </summary>
        protected static bool IsLeftHalfModule(IModule arg) => arg.Accessories().Any(a => IsMultipart(a) && !IsDummy(a));
        protected static bool IsRightHalfModule(IModule arg) => arg.Accessories().Any(a => IsMultipart(a) && IsDummy(a));

        protected static bool IsDummy(IIdentifiable accessory) => accessory.IsMemberOfArticleGroup("PseudoArticle");
        protected static bool IsMultipart(IIdentifiable accessory) => accessory.IsMemberOfArticleGroup("Multipart");

        protected static bool IsPeriphery(IIdentifiable module) =>
            (module.IsMemberOfArticleGroup("ElectronicModule") ||
             module.IsMemberOfArticleGroup("TerminalblockCover")) &&
            !module.IsMemberOfArticleGroup("ValveTerminal");
        
        /// <summary>
        /// Same check as IsMatchingRightHalf, with the argument roles swapped so it can be called
        /// from the right half's side.
        /// </summary>
        protected static bool IsMatchingLeftHalf(IModule module, IModule ofRightHalfModule) =>
            IsMatchingRightHalfModule(ofRightHalfModule, module) &&
            IsMatchingRightHalfTerminalBlock(TerminalBlock(ofRightHalfModule), TerminalBlock(module));
        
        protected static bool IsMatchingRightHalf(IModule module, IModule ofLeftHalfModule) =>
            IsMatchingRightHalfModule(module, ofLeftHalfModule) &&
            IsMatchingRightHalfTerminalBlock(TerminalBlock(module), TerminalBlock(ofLeftHalfModule));

        protected static bool IsMatchingRightHalfModule(IModule module, IModule ofLeftHalfModule) =>
            module.Mlfb == MatchingRightHalfModuleMlfb(ofLeftHalfModule);

        /// <summary>
        /// If the left half's terminal block is in the Redundant group, the right half must share
        /// the left half's article number; otherwise it must have the fixed number below.
        /// </summary>
        protected static string MatchingRightHalfModuleMlfb(IModule module) => 
            IsRedundant(TerminalBlock(module))
                ? module.Mlfb
                : "6DL1133-6CV22-0AM0";

        /// <summary>
        /// A missing right terminal block, or one with a null article number, never matches; the
        /// expected number comes from the left block's RightComponentsMlfb property.
        /// </summary>
        protected static bool IsMatchingRightHalfTerminalBlock(IAccessory? terminalBlock,
            IAccessory ofLeftHalfTerminalBlock)
        {
            var rightTerminalBlock = MatchingRightHalfTerminalBlockMlfb(ofLeftHalfTerminalBlock);
            var terminalBlockMlfb = terminalBlock?.Mlfb;
            return terminalBlockMlfb is not null && rightTerminalBlock == terminalBlockMlfb;
        }

        protected static string MatchingRightHalfTerminalBlockMlfb(IAccessory ofLeftHalfTerminalBlock) =>
            ofLeftHalfTerminalBlock.GetArticlePropertyValue("RightComponentsMlfb");

        /// <summary>
        /// Falls back to a NullAccessory, so callers can query group membership and properties
        /// without checking for null when a module has no terminal block.
        /// </summary>
        protected static IAccessory TerminalBlock(IModule ofModule) =>
            ofModule.Accessories().FirstOrDefault(a => a.IsMemberOfArticleGroup("Terminalblock")) ??
            new NullAccessory();

        protected static bool IsRedundant(IAccessory terminalBlock) => terminalBlock.IsMemberOfArticleGroup("Redundant");

        /// <summary>
        /// Adjacency requires a slot difference of exactly one: slots 4 and 5 are neighbors, but 4
        /// and 6 are not.
        /// </summary>
        protected static bool IsLeftNeighbor(IPluggedModule module, IPluggedModule ofModule) =>
            module.SlotPositionInRack == ofModule.SlotPositionInRack - 1;

        protected static bool IsRightNeighbor(IPluggedModule module, IPluggedModule ofModule) =>
            module.SlotPositionInRack == ofModule.SlotPositionInRack + 1;
    }
}
