// Does the host's part, and no more: loads the add-in and, for each node named on the command line,
// prints the entries that the host would show on it. It never clicks an entry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RedGate.SIPFrameworkShared;
using RedGate.SQLDoc.SSMSIntegration;

namespace HostExample
{
    public class Program : ISsmsExtendedFunctionalityProvider
    {
        private readonly List<ActionSimpleOeMenuItemBase> m_Items = new List<ActionSimpleOeMenuItemBase>();

        public void AddTopLevelMenuItem(ActionSimpleOeMenuItemBase menuItem)
        {
            m_Items.Add(menuItem);
        }

        public static void Main(string[] args)
        {
            var addin = new SsmsAddin();
            Console.WriteLine("Name: {0}", addin.Name);
            Console.WriteLine("Version: {0}", addin.Version);
            Console.WriteLine("Description: {0}", addin.Description);
            Console.WriteLine("Author: {0}", addin.Author);
            Console.WriteLine("Url: {0}", addin.Url);

            var host = new Program();
            addin.OnLoad(host);
            Console.WriteLine("Entries added: {0}", host.m_Items.Count);

            // A user right-clicks a node some time after loading, when the licence check is over.
            Thread.Sleep(1000);
            foreach (var arg in args)
            {
                var node = ParseNode(arg);
                // ItemText follows the last node tested, so it is read right after AppliesTo.
                var texts = host.m_Items.Where(item => item.AppliesTo(node)).Select(item => item.ItemText).ToList();
                Console.WriteLine("{0}: {1}", arg, texts.Count == 0 ? "no entry applies" : string.Join(" | ", texts));
            }
        }

        /// <summary>
        /// "Db" is a database, "Db/Folder" a folder and "Db/Type/Name" an object; "sys:" before
        /// any of them marks a system node.
        /// </summary>
        private static ObjectExplorerDatabaseNodeDescriptor ParseNode(string text)
        {
            var isSystemNode = text.StartsWith("sys:");
            var parts = (isSystemNode ? text.Substring(4) : text).Split(new[] { '/' }, 3);
            ObjectExplorerDatabaseNodeDescriptor node;
            if (parts.Length == 1)
                node = new ObjectExplorerDatabaseNodeDescriptor();
            else if (parts.Length == 2)
                node = new ObjectExplorerFolderNodeDescriptor { Folder = parts[1] };
            else
                node = new ObjectExplorerObjectNodeDescriptor
                       {
                           DatabaseObject = new DatabaseObject { Type = parts[1], Name = parts[2] }
                       };
            node.DatabaseName = parts[0];
            node.IsSystemNode = isSystemNode;
            return node;
        }
    }
}
