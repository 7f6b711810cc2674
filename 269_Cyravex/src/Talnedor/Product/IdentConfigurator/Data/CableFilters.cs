/*
 * Decides whether a cable or plug may be offered, depending on whether the chosen communication
 * module is in the article group CommunicationModuleRF18XC; cable membership in
 * ReaderToCommunicationModuleCable then decides which of the two cable lists it is excluded from.
 */
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Data
{
    class CableFilters
    {
        public static bool IsNotAllowedAsCommunicationCable(IProductService productService, string mlfb, string communicationModuleMlfb)
        {
            // With &&, the cable lookup runs only when the module is in the RF18XC group;
            // otherwise the result is false and the cable is allowed.
            return productService.IsMemberOfArticleGroup(communicationModuleMlfb, "CommunicationModuleRF18XC")
                   && productService.IsMemberOfArticleGroup(mlfb, "ReaderToCommunicationModuleCable");
        }

        /// <summary>
        /// The opposite of the communication-cable test: for an RF18XC module, only
        /// reader-to-module cables stay allowed here.
        /// </summary>
        public static bool IsNotAllowedAsConnectionCable(IProductService productService, string cableMlfb, string communicationMlfb)
        {
            return productService.IsMemberOfArticleGroup(communicationMlfb, "CommunicationModuleRF18XC")
                   && !productService.IsMemberOfArticleGroup(cableMlfb, "ReaderToCommunicationModuleCable");
        }

        public static bool IsNotAllowedAsConnectionCablePlug(IProductService productService, string communicationMlfb)
        {
            // Depends on the module alone, so for an RF18XC module every plug is excluded.
            return productService.IsMemberOfArticleGroup(communicationMlfb, "CommunicationModuleRF18XC");
        }
    }
}
