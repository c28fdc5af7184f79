/*
 * Adds a context-menu entry bound to one Object Explorer folder name, which is fixed at
 * construction. The label is built once from the display text. The entry shows only on a matching
 * non-system folder while the shared licence allows running, and clicking it launches the
 * documentation tool with the folder node as context.
 */
using System.Drawing;
using RedGate.SIPFrameworkShared;
using Properties = RedGate.SQLDoc.SSMSIntegration.Properties;

namespace RedGate.SQLDoc.SSMSIntegration
{
    public class FolderLevelMenuItem : ActionSimpleOeMenuItemBase
    {
        private static readonly Bitmap s_ProductImage = new Icon(Properties.Resources.MenuIcon, 16, 16).ToBitmap();
        private readonly string m_FolderName;
        private readonly LicenceManager m_LicenceManager;

        /// <summary>
        /// The folder name doubles as display text, so "Tables" gives the label "Document
        /// Tables...".
        /// </summary>
        public FolderLevelMenuItem(LicenceManager licenceManager, string folderName)
            : this(licenceManager, folderName, folderName)
        {
        }

        public FolderLevelMenuItem(LicenceManager licenceManager, string folderName, string folderText)
        {
            m_LicenceManager = licenceManager;
            m_FolderName = folderName;
            ItemText = string.Format("Document {0}...", folderText);
        }

        public override string ItemText { get; }

		public override Image ItemImage
        {
            get { return s_ProductImage; }
        }

        public override bool AppliesTo(ObjectExplorerNodeDescriptorBase oeNode)
        {
            var nodeWithName = oeNode as ObjectExplorerFolderNodeDescriptor;
            // The folder match is exact, case-sensitive string equality. Because of
            // short-circuiting, the licence is only queried for a matching non-system folder.
            return nodeWithName != null && nodeWithName.Folder == m_FolderName && !nodeWithName.IsSystemNode && m_LicenceManager.ProductMayRun();
        }

        public override void OnAction(ObjectExplorerNodeDescriptorBase node)
        {
            if (node is ObjectExplorerFolderNodeDescriptor)
                SqlDocLauncher.LaunchWithContext(node);
        }
    }
}
