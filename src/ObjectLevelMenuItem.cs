/*
 * Adds a context-menu entry for individual database objects in Object Explorer and launches the
 * documentation tool with the object node as context. A static table maps object type strings to
 * ObjectTypeIntegration entries. A type must appear in it to be supported, and each entry says
 * whether system objects are accepted. AppliesTo does the licence check and the lookup, and
 * records the object name that ItemText shows, so the label reflects the last node AppliesTo
 * reached. Only the two role types accept system nodes.
 */
using Properties = RedGate.SQLDoc.SSMSIntegration.Properties;
using System.Collections.Generic;
using System.Drawing;
using RedGate.SIPFrameworkShared;

namespace RedGate.SQLDoc.SSMSIntegration
{
    public class ObjectLevelMenuItem : ActionSimpleOeMenuItemBase
    {
        private static readonly Bitmap s_ProductImage = new Icon(Properties.Resources.MenuIcon, 16, 16).ToBitmap();
        /// <summary>
        /// Keys are matched exactly against the node's DatabaseObject.Type. This class reads only
        /// AllowSystem from each value. Several keys share one display name, such as "Function" or
        /// "Type".
        /// </summary>
        private static readonly Dictionary<string, ObjectTypeIntegration> s_HandledObjectTypes = new Dictionary
            <string, ObjectTypeIntegration>
            {
                {"Table", new ObjectTypeIntegration("Table")},
                {"View", new ObjectTypeIntegration("View")},
                {"StoredProcedure", new ObjectTypeIntegration("Stored Procedure")},
                {"User", new ObjectTypeIntegration("User")},
                {"Role_Role", new ObjectTypeIntegration("Role", true)},
                {"Role_ApplicationRole", new ObjectTypeIntegration("Role", true)},
                {"Schema", new ObjectTypeIntegration("Schema")},
                {"Function_Aggregate", new ObjectTypeIntegration("Function")},
                {"Function_UserDefinedFunction_Table", new ObjectTypeIntegration("Function")},
                {"Function_UserDefinedFunction_Scalar", new ObjectTypeIntegration("Function")},
                {"UserDefinedType_UserDefinedDataType", new ObjectTypeIntegration("Type")},
                {"UserDefinedType_UserDefinedTableType", new ObjectTypeIntegration("Type")},
                {"UserDefinedType_UserDefinedType", new ObjectTypeIntegration("Type")},
                {"XmlSchemaCollection", new ObjectTypeIntegration("Schema Collection")},
                {"MessageType", new ObjectTypeIntegration("MessageType")},
                {"Contract", new ObjectTypeIntegration("Contract")},
                {"Queue", new ObjectTypeIntegration("Queue")},
                {"Assembly", new ObjectTypeIntegration("Assembly")},
                {"Synonym", new ObjectTypeIntegration("Synonym")},
                {"Synonyms", new ObjectTypeIntegration("Synonyms")},
                {"DdlTrigger", new ObjectTypeIntegration("DdlTrigger")},
                {"Rule", new ObjectTypeIntegration("Rule")},
                {"Service", new ObjectTypeIntegration("Service")},
                {"Route", new ObjectTypeIntegration("Route")},
                {"FullTextCatalog", new ObjectTypeIntegration("FullTextCatalog")},
                {"PartitionScheme", new ObjectTypeIntegration("PartitionScheme")},
                {"PartitionFunction", new ObjectTypeIntegration("PartitionFunction")},
                {"AsymmetricKey", new ObjectTypeIntegration("AsymmetricKey")},
                {"Certificate", new ObjectTypeIntegration("Certificate")},
                {"SymmetricKey", new ObjectTypeIntegration("SymmetricKey")},
                {"ServiceBroker", new ObjectTypeIntegration("ServiceBroker")}
            };

        private readonly LicenceManager m_LicenceManager;
        /// <summary>
        /// Placeholder label until an object node passes the licence check in AppliesTo. It is
        /// never reset.
        /// </summary>
        private string m_NodeName = "this object";

        public ObjectLevelMenuItem(LicenceManager licenceManager)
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
            // Starts null so that a type missing from the table ends in false.
            ObjectTypeIntegration handledObject = null;
            var node = oeNode as ObjectExplorerObjectNodeDescriptor;
            if (node == null)
                return false;

            // When the licence check fails, the method returns before the name is recorded.
            if (!m_LicenceManager.ProductMayRun())
                return false;

            if (s_HandledObjectTypes.ContainsKey(node.DatabaseObject.Type))
            {
                handledObject = s_HandledObjectTypes[node.DatabaseObject.Type];

                // For example, a system node of type "Role_ApplicationRole" keeps its entry
                // because AllowSystem is true, while a system "Table" node sets the entry back to
                // null.
                if (!handledObject.AllowSystem)
                {
                    if (node.IsSystemNode)
                        handledObject = null;
                }
            }

            // The name is recorded for every object node that passed the licence check, even when
            // its type is unsupported or rejected as system.
            m_NodeName = node.DatabaseObject.Name;
            return handledObject != null;
        }

        public override void OnAction(ObjectExplorerNodeDescriptorBase node)
        {
            // Other node kinds are ignored.
            if (node is ObjectExplorerObjectNodeDescriptor)
                SqlDocLauncher.LaunchWithContext(node);
        }
    }
}
