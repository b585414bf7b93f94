/*
 * Contract for a service that returns fiscal ids as a list of strings.
 */
using System.Collections.Generic;

namespace LicenseControlLib.DataExtraction
{
    public interface IDataExtractionService
    {
        List<string> GetFiscalIds();
    }
}
