/*
 * Loads the add-in into a provider that records every entry OnLoad hands it, then checks those
 * entries. The checks cover the entry texts in registration order and a 16-by-16 image on each.
 * They also check that the object, database and Tables entries report AppliesTo false for a node
 * of their own kind, both right after loading and a second later.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RedGate.SIPFrameworkShared;
using RedGate.SQLDoc.SSMSIntegration;
using Xunit;

namespace RedGate.SQLDoc.Tests
{
    /// <summary>
    /// The host's part: it keeps the entries that OnLoad adds.
    /// </summary>
    public class TestProvider : ISsmsExtendedFunctionalityProvider
    {
        /// <summary>
        /// One object node shared by both test classes; as a static field, any test that changed it
        /// would change it for every later test too.
        /// </summary>
        public static readonly ObjectExplorerObjectNodeDescriptor Table = new ObjectExplorerObjectNodeDescriptor
        {
            DatabaseName = "Northwind",
            DatabaseObject = new DatabaseObject { Type = "Table", Name = "dbo.Customers" }
        };

        public readonly List<ActionSimpleOeMenuItemBase> Items = new List<ActionSimpleOeMenuItemBase>();

        public void AddTopLevelMenuItem(ActionSimpleOeMenuItemBase menuItem)
        {
            Items.Add(menuItem);
        }

        /// <summary>
        /// Each call builds a new provider and add-in and returns that provider's own list, whose
        /// order is the order in which OnLoad called AddTopLevelMenuItem.
        /// </summary>
        public static List<ActionSimpleOeMenuItemBase> Load()
        {
            var provider = new TestProvider();
            new SsmsAddin().OnLoad(provider);
            return provider.Items;
        }
    }

    public class AddinTests
    {
        [Fact]
        public void OnLoadRegistersTheFifteenEntriesInOrderWithTheirImage()
        {
            var items = TestProvider.Load();

            // Assert.Equal on sequences compares element by element, so this fixes both the count
            // of fifteen and the order; other tests pick entries by this order (0 object, 1
            // database, 2 Tables, 3 Views).
            Assert.Equal(new[]
                         {
                             "Document [this object]...", "Document [this database]...", "Document Tables...",
                             "Document Views...", "Document Programmability...", "Document Stored Procedures...",
                             "Document Functions...", "Document Database Triggers...", "Document Assemblies...",
                             "Document Types...", "Document Security...", "Document Roles...",
                             "Document Database Roles...", "Document Application Roles...", "Document Schemas..."
                         }, items.Select(item => item.ItemText));
            Assert.All(items, item => Assert.Equal(new System.Drawing.Size(16, 16), item.ItemImage.Size));
        }

        [Fact]
        public void TheRefusingLicenceKeepsMatchingEntriesHidden()
        {
            var items = TestProvider.Load();
            var database = new ObjectExplorerDatabaseNodeDescriptor { DatabaseName = "Northwind" };
            var tables = new ObjectExplorerFolderNodeDescriptor { DatabaseName = "Northwind", Folder = "Tables" };

            // Two rounds: the first runs straight after OnLoad, the second after a one-second
            // sleep, and all three entries must stay hidden in both.
            for (var check = 0; check < 2; check++)
            {
                Assert.False(items[0].AppliesTo(TestProvider.Table));
                Assert.False(items[1].AppliesTo(database));
                Assert.False(items[2].AppliesTo(tables));
                // Again once the background licence check has had time to finish.
                Thread.Sleep(1000);
            }
        }
    }
}
