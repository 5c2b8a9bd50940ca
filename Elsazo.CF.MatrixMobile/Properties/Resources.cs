/*
 * Lazily creates one ResourceManager over the embedded resource table and reads the notification
 * icon from it. The base name string must match the embedded resources name exactly. Otherwise
 * every lookup throws MissingManifestResourceException.
 */
using System.Drawing;
using System.Resources;

namespace Elsazo.CF.MatrixMobile.Properties
{
    /// <summary>
    /// The program's shared resources (Properties/Resources.resx).
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager m_ResourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (m_ResourceManager == null)
                    m_ResourceManager = new ResourceManager("Elsazo.CF.MatrixMobile.Properties.Resources", typeof(Resources).Assembly);
                return m_ResourceManager;
            }
        }

        internal static Icon NotificationIcon
        {
            get { return (Icon)ResourceManager.GetObject("NotificationIcon"); }
        }
    }
}
