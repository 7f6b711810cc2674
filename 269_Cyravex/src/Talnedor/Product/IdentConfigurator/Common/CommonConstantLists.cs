/*
 * Collects the two reader communication type answers, communication module and other, into one
 * array.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.Common
{
    internal struct CommonConstantLists
    {
        public static readonly string[] CommunicationTypes =
        {
            CommonConstants.CommunicationPage.ReaderCommunicationType
                .CommunicationModule,
            CommonConstants.CommunicationPage.ReaderCommunicationType.Other
        };
    }
}
