/*
 * Adds an Object Explorer context-menu entry for user database nodes that starts the documentation
 * tool with the selected node as context. AppliesTo decides whether the entry shows and also
 * records the database name that ItemText later puts in the label, so the label depends on
 * AppliesTo having run for the current node.
 */
using System.Drawing;
using RedGate.SIPFrameworkShared;
using Properties = RedGate.SQLDoc.SSMSIntegration.Properties;

namespace RedGate.SQLDoc.SSMSIntegration
{
    public class DatabaseLevelMenuItem : ActionSimpleOeMenuItemBase
    {
        private static readonly Bitmap s_ProductImage = new Icon(Properties.Resources.MenuIcon, 16, 16).ToBitmap();

        private readonly LicenceManager m_LicenceManager;
        /// <summary>
        /// Placeholder label text. It is used until AppliesTo records a database name, and it is
        /// never reset afterwards.
        /// </summary>
        private string m_NodeName = "this database";

        public DatabaseLevelMenuItem(LicenceManager licenceManager)
        {
            m_LicenceManager = licenceManager;
        }

        public override Image ItemImage
        {
            get { return s_ProductImage; }
        }

        public override string ItemText
        {
            get { return string.Format("Document [{0}]...", m_NodeName); }
        }

        public override bool AppliesTo(ObjectExplorerNodeDescriptorBase oeNode)
        {
            var nodeWithName = oeNode as ObjectExplorerDatabaseNodeDescriptor;
            if (nodeWithName == null || nodeWithName.IsSystemNode)
            {
                return false;
            }

            // A licence that is missing or still loading hides the entry. The name below is then
            // left unchanged.
            if (!m_LicenceManager.ProductMayRun())
                return false;
            
            // The name is recorded before the final type check, so a node rejected there still
            // changes the label.
            m_NodeName = nodeWithName.DatabaseName;

            // Nodes that match the database descriptor but are also one of these four descriptor
            // kinds are rejected.
            return !(oeNode is ObjectExplorerFolderNodeDescriptor
                     || oeNode is ObjectExplorerObjectNodeDescriptor
                     || oeNode is ObjectExplorerParameterNodeDescriptor
                     || oeNode is ObjectExplorerColumnNodeDescriptor);
        }

        public override void OnAction(ObjectExplorerNodeDescriptorBase node)
        {
            // Other node kinds are ignored.
            if (node is ObjectExplorerDatabaseNodeDescriptor)
                SqlDocLauncher.LaunchWithContext(node);
        }
    }
}
