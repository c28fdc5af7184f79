// Stand-in for the desktop documentation tool, which can't be had here. It documents nothing: it
// prints the arguments it was started with and, for /context FILE, that file's text, and appends
// the same to RedGate.SQLDoc.UI.log beside itself, so a run or a test can read what arrived.
using System;
using System.IO;
using System.Text;

namespace RedGate.SQLDoc.UI
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var text = new StringBuilder();
            text.AppendLine(string.Format("Started with {0} argument(s)", args.Length));
            foreach (var arg in args)
            {
                text.AppendLine(string.Format("[{0}]", arg));
            }
            if (args.Length == 2 && args[0] == "/context")
            {
                text.AppendLine(File.ReadAllText(args[1]));
            }

            Console.Write(text);
            var exe = typeof(Program).Assembly.Location;
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(exe), "RedGate.SQLDoc.UI.log"), text.ToString());
        }
    }
}
