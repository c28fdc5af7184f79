/*
 * Entry point the host loads. On load it creates one licence manager shared by every menu item and
 * registers the object, database and folder entries with the provider. Each item's AppliesTo then
 * decides where it shows. The remaining members report the add-in's name, version, description,
 * author and link, and OnNodeChanged does nothing.
 */
using System.Reflection;
using RedGate.SIPFrameworkShared;

namespace RedGate.SQLDoc.SSMSIntegration
{
    public class SsmsAddin : ISsmsAddin3
    {
        private LicenceManager m_LicenceManager;
        private ISsmsExtendedFunctionalityProvider m_Provider;

        public void OnLoad(ISsmsExtendedFunctionalityProvider provider)
        {
            m_Provider = provider;
            // Creating the manager starts the background licence fetch, so the items registered
            // next stay hidden until it finishes successfully.
            m_LicenceManager = new LicenceManager();
            m_Provider.AddTopLevelMenuItem(new ObjectLevelMenuItem(m_LicenceManager));
            m_Provider.AddTopLevelMenuItem(new DatabaseLevelMenuItem(m_LicenceManager));
            // Each second argument is compared exactly with a node's Folder value. The optional
            // third argument is label text, so "StoredProcedures" is shown as "Document Stored
            // Procedures...".
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Tables"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Views"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Programmability"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "StoredProcedures",
                                                                    "Stored Procedures"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Functions"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "DatabaseTriggers",
                                                                    "Database Triggers"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Assemblies"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Types"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Security"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Roles"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "DatabaseRoles",
                                                                  "Database Roles"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "ApplicationRoles",
                                                                  "Application Roles"));
            m_Provider.AddTopLevelMenuItem(new FolderLevelMenuItem(m_LicenceManager, "Schemas"));
        }

        /// <summary>
        /// Nothing here; the menu items keep what per-node state they need themselves.
        /// </summary>
        public void OnNodeChanged(ObjectExplorerNodeDescriptorBase node)
        {
        }

        #region Implementation of ISsmsAddin

    	public string Version
    	{
			// Reports the full assembly version as text.
			get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
    	}

    	public string Description
    	{
    		get { return "Documents SQL Server databases"; }
    	}

    	public string Name
        {
            get
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;
                return string.Format("SQL Doc {0}", version.Major);
            }
        }

        public string Author
        {
            get { return "Northwind Tools Inc."; }
        }

        public string Url
        {
            get { return "http://www.vendor.example/products/SQL_Doc/index.htm"; }
        }
        #endregion
    }
}
