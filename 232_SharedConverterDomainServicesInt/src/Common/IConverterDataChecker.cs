/*
 * Declares two yes/no checks on converter data: base type selection and database availability.
 */
using Siemens.Sizer.Significance;
using System;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public interface IConverterDataChecker
    {
        bool IsBaseTypeSelected();
        
        bool IsAvailableInDatabase();
    }
}
