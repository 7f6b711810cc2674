namespace Cyravex.Business.ProductDefinition.Messages
{
    /// <summary>
    /// This is an empty class, which tells the IPC modules tree processor, that the selected
    /// processor complete on Property with the Identifier "MlfbTypeCode" changed. 
    /// This message indicates to reevaluate the behaviour of the processor.
    /// </summary>
    public class ProcessorCompleteOnMlfbChanged
    {
    }
}
