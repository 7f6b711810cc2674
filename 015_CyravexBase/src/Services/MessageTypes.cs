/*
 * Three message kinds; GoNextMessage is 0, so it is the default value.
 */
namespace Cyravex.Base.Services;

public enum MessageTypes
{
    GoNextMessage,
    WizardEndingMessage,
    GoToOrderListMessage
}
