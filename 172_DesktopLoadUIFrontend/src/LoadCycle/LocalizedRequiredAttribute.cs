/*
 * A required-value check that, on failure, replaces the error message with a text id, which stays
 * on the attribute for later calls.
 */
using System.ComponentModel.DataAnnotations;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public class LocalizedRequiredAttribute : RequiredAttribute
    {
        public override bool IsValid(object value)
        {
            bool validationResult = base.IsValid(value);
            if (!validationResult)
            {
                this.ErrorMessage = "ID_Mechanics_Necessary";
            }
            return validationResult;
        }
    }
}
