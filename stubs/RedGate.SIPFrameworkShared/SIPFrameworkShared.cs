// Stand-in for the host framework's shared library, which can't be had here: only the members the
// add-in calls. It is not the host: nothing here shows a menu or an object tree, it only lets a
// host of one's own (the example, the tests) load the add-in and hand it nodes.
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace RedGate.SIPFrameworkShared
{
    /// <summary>
    /// What the host reads of an add-in it loads and calls on it.
    /// </summary>
    public interface ISsmsAddin3
    {
        string Name { get; }
        string Version { get; }
        string Description { get; }
        string Author { get; }
        string Url { get; }
        void OnLoad(ISsmsExtendedFunctionalityProvider provider);
        void OnNodeChanged(ObjectExplorerNodeDescriptorBase node);
    }

    /// <summary>
    /// Handed to OnLoad by the host; it keeps the entries shown on the object tree's menu.
    /// </summary>
    public interface ISsmsExtendedFunctionalityProvider
    {
        void AddTopLevelMenuItem(ActionSimpleOeMenuItemBase menuItem);
    }

    /// <summary>
    /// A menu entry: the host shows it on a node when AppliesTo is true and calls OnAction when
    /// it is clicked.
    /// </summary>
    public abstract class ActionSimpleOeMenuItemBase
    {
        public abstract string ItemText { get; }
        public abstract Image ItemImage { get; }
        public abstract bool AppliesTo(ObjectExplorerNodeDescriptorBase oeNode);
        public abstract void OnAction(ObjectExplorerNodeDescriptorBase node);
    }

    public abstract class ObjectExplorerNodeDescriptorBase
    {
    }

    /// <summary>
    /// A database node; every node below a database is one too.
    /// </summary>
    public class ObjectExplorerDatabaseNodeDescriptor : ObjectExplorerNodeDescriptorBase
    {
        public string DatabaseName { get; set; }
        public bool IsSystemNode { get; set; }
    }

    public class ObjectExplorerFolderNodeDescriptor : ObjectExplorerDatabaseNodeDescriptor
    {
        public string Folder { get; set; }
    }

    public class ObjectExplorerObjectNodeDescriptor : ObjectExplorerDatabaseNodeDescriptor
    {
        public DatabaseObject DatabaseObject { get; set; }
    }

    public class ObjectExplorerParameterNodeDescriptor : ObjectExplorerDatabaseNodeDescriptor
    {
    }

    public class ObjectExplorerColumnNodeDescriptor : ObjectExplorerDatabaseNodeDescriptor
    {
    }

    /// <summary>
    /// An object node's object: Type is the tree's type key, such as "Table", and Name its name.
    /// </summary>
    public class DatabaseObject
    {
        public string Type { get; set; }
        public string Name { get; set; }
    }

    public static class SerializationUtils
    {
        /// <summary>
        /// Writes the node as XML (its kind as the root element, then its values) to a new temp
        /// file and returns that file's path.
        /// </summary>
        public static string SerializeToTempFile(ObjectExplorerNodeDescriptorBase node)
        {
            var path = Path.GetTempFileName();
            using (var writer = File.CreateText(path))
            {
                new XmlSerializer(node.GetType()).Serialize(writer, node);
            }
            return path;
        }
    }
}
