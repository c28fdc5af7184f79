/*
 * Calls entries' OnAction and the launcher's two methods, then reads what the documentation tool
 * appended to its log. The log holds the argument count, each argument in brackets and, for
 * /context, the context file's text, which here is the node's XML. LoggedBy measures the log
 * before acting and then polls until it grows, returning only the new text. A test therefore sees
 * the lines of its own start only if no other start writes to the log meanwhile.
 */
using System;
using System.IO;
using System.Threading;
using RedGate.SIPFrameworkShared;
using RedGate.SQLDoc.SSMSIntegration;
using Xunit;

namespace RedGate.SQLDoc.Tests
{
    /// <summary>
    /// Reads what the documentation tool's stand-in, built beside the add-in, logged of each start.
    /// The tests of one class run one after another, so each start's lines are its own.
    /// </summary>
    public class LauncherTests
    {
        /// <summary>
        /// The tool writes its log beside its own executable, so this path finds it only when the
        /// tool sits in the test output folder.
        /// </summary>
        private static readonly string s_Log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RedGate.SQLDoc.UI.log");

        /// <summary>
        /// Runs the action and returns what the tool logged after it, or "" when nothing arrived
        /// within the given time.
        /// </summary>
        private static string LoggedBy(Action action, int seconds = 60)
        {
            // Taken before the action so that text already logged by earlier runs is skipped; a
            // missing log counts as length 0.
            var before = File.Exists(s_Log) ? File.ReadAllText(s_Log).Length : 0;
            action();
            // Polls every 100 ms, seconds times ten reads; the default 60 gives up to 600 reads,
            // about a minute. It returns at the first read that finds the log longer.
            for (var waited = 0; waited < seconds * 10; waited++)
            {
                var text = File.Exists(s_Log) ? File.ReadAllText(s_Log) : "";
                if (text.Length > before)
                    return text.Substring(before);
                Thread.Sleep(100);
            }
            return "";
        }

        [Fact]
        public void EachEntryStartsTheToolWithItsNodeAsContext()
        {
            var items = TestProvider.Load();
            var database = new ObjectExplorerDatabaseNodeDescriptor { DatabaseName = "Pubs" };
            var views = new ObjectExplorerFolderNodeDescriptor { DatabaseName = "Northwind", Folder = "Views" };

            // The XML appears because the tool appends the text of the file named after /context;
            // XmlSerializer names the root element after the node's type.
            var logged = LoggedBy(() => items[0].OnAction(TestProvider.Table));
            Assert.StartsWith("Started with 2 argument(s)" + Environment.NewLine + "[/context]", logged);
            Assert.Contains("<ObjectExplorerObjectNodeDescriptor", logged);
            Assert.Contains("<Type>Table</Type>", logged);
            Assert.Contains("<Name>dbo.Customers</Name>", logged);

            logged = LoggedBy(() => items[1].OnAction(database));
            Assert.StartsWith("Started with 2 argument(s)" + Environment.NewLine + "[/context]", logged);
            Assert.Contains("<ObjectExplorerDatabaseNodeDescriptor", logged);
            Assert.Contains("<DatabaseName>Pubs</DatabaseName>", logged);

            // items[3] is the Views entry, given a Views folder node.
            logged = LoggedBy(() => items[3].OnAction(views));
            Assert.StartsWith("Started with 2 argument(s)" + Environment.NewLine + "[/context]", logged);
            Assert.Contains("<ObjectExplorerFolderNodeDescriptor", logged);
            Assert.Contains("<Folder>Views</Folder>", logged);
        }

        [Fact]
        public void AnEntryGivenANodeOfAnotherKindStartsNothing()
        {
            var items = TestProvider.Load();
            var database = new ObjectExplorerDatabaseNodeDescriptor { DatabaseName = "Northwind" };

            // Each entry gets a node of another kind: items[0], the object entry, and items[2],
            // the Tables entry, both get a plain database node. An empty result only shows the log
            // did not grow within the 5-second wait.
            Assert.Equal("", LoggedBy(() =>
                                      {
                                          items[0].OnAction(database);
                                          items[2].OnAction(database);
                                      }, 5));
        }

        [Fact]
        public void LaunchWithProjectHandsOnAPathWithSpacesAsOneArgument()
        {
            // Passes only if the whole path, spaces included, reaches the tool as a single
            // bracketed argument.
            var logged = LoggedBy(() => SqlDocLauncher.LaunchWithProject("/tmp/my docs/Northwind.sqldoc"));

            Assert.Equal("Started with 1 argument(s)" + Environment.NewLine + "[/tmp/my docs/Northwind.sqldoc]" + Environment.NewLine, logged);
        }

        [Fact]
        public void LaunchStartsTheToolWithNoArgument()
        {
            // The expected text ends after the count line, so the tool received no /context and
            // printed no file.
            Assert.Equal("Started with 0 argument(s)" + Environment.NewLine, LoggedBy(SqlDocLauncher.Launch));
        }
    }
}
