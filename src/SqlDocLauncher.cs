/*
 * Starts the documentation executable as a separate process with one of three argument forms: a
 * serialized node context, a project file, or no arguments. The executable is looked for next to
 * this assembly, or one folder up when the assembly's folder path contains "SSMSIntegration".
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using RedGate.SIPFrameworkShared;

namespace RedGate.SQLDoc.SSMSIntegration
{
    public static class SqlDocLauncher
    {
        private static string SqlDocPath
        {
            get
            {
                // CodeBase is a file URI, so it is turned into a local path before the folder is taken.
                var path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                // The text can match anywhere in the full path. For example,
                // C:\Tools\SSMSIntegration becomes C:\Tools, giving
                // C:\Tools\RedGate.SQLDoc.UI.exe.
                if (path.Contains("SSMSIntegration"))
                    path = Path.GetDirectoryName(path);
                return Path.Combine(path, "RedGate.SQLDoc.UI.exe");
            }
        }

        public static void LaunchWithContext(ObjectExplorerNodeDescriptorBase context)
        {
            // The node is written to a temporary file and its path is passed in quotes after
            // /context, so paths with spaces stay a single argument.
            string serializedContext = SerializationUtils.SerializeToTempFile(context);
            StartDoc(string.Format("/context \"{0}\"", serializedContext));
        }

        public static void LaunchWithProject(string projectFile)
        {
            StartDoc(string.Format("\"{0}\"", projectFile));
        }

        public static void Launch()
        {
            StartDoc("");
        }

        private static void StartDoc(string arguments)
        {
            // The path is recomputed on every launch, and this method does not wait for the
            // started process.
            Process.Start(new ProcessStartInfo
                          {
                              FileName = SqlDocPath,
                              Arguments = arguments
                          });
        }
    }
}
