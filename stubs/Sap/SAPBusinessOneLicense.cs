// Stand-in for SAPBusinessOneLicense, SAP's client for the SLD licence service. The real service
// cannot be reached here, so every call is refused.
using System.Net;

namespace SAPBusinessOneLicense
{
    public class LicenseHelper
    {
        private readonly string url;

        public LicenseHelper(string url)
        {
            this.url = url;
        }

        public GetHardwareKeyResult GetHardwareKey()
        {
            throw Unreachable();
        }

        public GetInstallationNumberListResult GetInstallationNumberList()
        {
            throw Unreachable();
        }

        public GetSystemNumberResult GetSystemNumber(GetSystemNumberParam param)
        {
            throw Unreachable();
        }

        private WebException Unreachable()
        {
            return new WebException("The SLD licence service at " + url + " could not be reached.", WebExceptionStatus.ConnectFailure);
        }
    }

    public class GetHardwareKeyResult
    {
        public string pHK { get; set; }
    }

    public class GetInstallationNumberListResult
    {
        public string pInstNum { get; set; }
    }

    public class GetSystemNumberParam
    {
        public string sInstallNo { get; set; }
    }

    public class GetSystemNumberResult
    {
        public string pSysNum { get; set; }
    }
}
