/*
 * Fetches the product licence on a background thread and answers whether the product may run.
 * Until that thread stores a licence, or if building the client or fetching fails, ProductMayRun
 * returns false and the menu entries stay hidden. After that, the stored licence is replaced
 * whenever the client raises LicenceUpdated. NullLogger discards all of the client's log output.
 */
using System;
using System.Reflection;
using Redgate.Client.Common;
using Redgate.Client.Common.Domain;
using RedGate.Client.ActivationPluginShim;


namespace RedGate.SQLDoc.SSMSIntegration
{
    internal class NullLogger : IRedGateClientLogger
    {
        public void Info(string message)
        {}
        
        public void Warn(string message)
        {}
        
        public void Warn(string message, Exception exception)
        {}
        
        public void Error(string message)
        {}
        
        public void Error(string message, Exception exception)
        {}

    }

	public class LicenceManager
    {
         /// <summary>
         /// Returns at once while Initialize runs on a new thread, so callers can see no licence
         /// for a while.
         /// </summary>
         internal LicenceManager()

        {
			var initializeTask = new System.Threading.Thread(Initialize);
			initializeTask.Start();
		}

        private LicensingClient LicensingClient { get; set; }
        private Licence Licence { get; set; }

        internal bool ProductMayRun()
        {
            // Only a licensed or trial licence counts. A null licence, meaning not yet fetched or
            // fetch failed, gives false.
            return Licence != null && (Licence.IsLicensed || Licence.IsTrial);
        }
        
        private void Initialize()
        {
            // Any failure while setting up the client is swallowed and leaves Licence null, so the
            // product stays unable to run.
            try
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;
                
                var productInformation = new ProductInformation
                {
                    MajorVersion = version.Major,
                    ProductCode = 0xf,
                    ProductName = "SQL Doc",
                    BuyNowUrl = "http://www.vendor.example/SQLDoc/BuyNow",
                    FindOutMoreUrl = "http://www.vendor.example/products/SQL_Doc",
                    ProductTrialBlurb = "The simplest way to document your database."
                };

                LicensingClient = new LicensingClient(productInformation, new NullLogger());
                // The handler is attached before the first fetch, so later licence changes
                // reported by the client replace the stored one.
                LicensingClient.LicenceUpdated += delegate(Licence licence) { Licence = licence; };
				SafeGetLicence ();
            }
            catch
            {}
        }

		private void SafeGetLicence()
		{
			try
			{
				Licence = LicensingClient.GetLicence();
			}
			catch
			{
				// A failed fetch clears any earlier licence, so ProductMayRun returns false.
				Licence = null;
			}
		}



    }
}
