/*
 * Wraps the executing assembly's version, read once at construction, and exposes only its major
 * and minor numbers.
 */
using System.Reflection;

namespace RedGate.SQLDoc.SSMSIntegration
{
    internal class Version
    {
        private readonly System.Version m_Version;

        public Version()
        {
            m_Version = Assembly.GetExecutingAssembly().GetName().Version;
        }

        public int Major
        {
            get { return m_Version.Major; }
        }

        public int Minor
        {
            get { return m_Version.Minor; }
        }
    }
}
