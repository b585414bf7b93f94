/*
 * Option set for license checks: ExtractData starts true, FiscalIds starts as an empty list, and
 * every other flag starts false.
 */
using System.Collections.Generic;

namespace LicenseControlLib
{
    public class LicenseParameters
    {
        public bool ExtractData { get; set; } = true;
        public List<string> FiscalIds { get; set; } = new List<string>();
        public bool AtConsoleOrService { get; set; }
        public bool ValidateHour { get; set; }
        public bool CheckExpirationLocally { get; set; }
        public bool SendSearchedFiscalIds { get; set; }
    }
}
