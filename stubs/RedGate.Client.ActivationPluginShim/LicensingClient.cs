// Stand-in for the vendor's licensing client, which can't be had here. It stands in for a licence
// server that always refuses: every licence it answers is neither licensed nor a trial, it never
// raises LicenceUpdated, and nothing (setting, file, variable, date or call) changes that.
using System;
using Redgate.Client.Common;
using Redgate.Client.Common.Domain;

namespace Redgate.Client.Common
{
    public interface IRedGateClientLogger
    {
        void Info(string message);
        void Warn(string message);
        void Warn(string message, Exception exception);
        void Error(string message);
        void Error(string message, Exception exception);
    }
}

namespace Redgate.Client.Common.Domain
{
    public class ProductInformation
    {
        public int MajorVersion { get; set; }
        public int ProductCode { get; set; }
        public string ProductName { get; set; }
        public string BuyNowUrl { get; set; }
        public string FindOutMoreUrl { get; set; }
        public string ProductTrialBlurb { get; set; }
    }

    public class Licence
    {
        public bool IsLicensed
        {
            get { return false; }
        }

        public bool IsTrial
        {
            get { return false; }
        }
    }
}

namespace RedGate.Client.ActivationPluginShim
{
    public class LicensingClient
    {
        public LicensingClient(ProductInformation productInformation, IRedGateClientLogger logger)
        {
        }

        /// <summary>
        /// Never raised: the refusal never changes.
        /// </summary>
        public event Action<Licence> LicenceUpdated
        {
            add { }
            remove { }
        }

        public Licence GetLicence()
        {
            return new Licence();
        }
    }
}
