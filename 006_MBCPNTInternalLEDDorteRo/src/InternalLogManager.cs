/*
 * Builds one NLog LogFactory on first use. It is configured from an .nlog file beside the
 * executing assembly when that file exists, and left unconfigured otherwise.
 */
using System;
using System.IO;
using System.Reflection;
using NLog;
using NLog.Config;

namespace MB.CPNT.Internal.LED.DorteRo
{
    internal class InternalLogManager
    {
        #region Fields

        /// <summary>
        /// Lazy runs BuildLogFactory once, on the first read of Instance, and later reads return
        /// that same factory.
        /// </summary>
        private static Lazy<LogFactory> m_instance = new Lazy<LogFactory>(BuildLogFactory);

        #endregion Fields

        #region Methods

        public static LogFactory Instance => m_instance.Value;

        public static string GetFilePath()
        {
            // A location ending in Foo.dll, for example, yields Foo.nlog in the same folder.
            return Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, ".nlog");
        }

        private static LogFactory BuildLogFactory()
        {
            LogFactory logFactory = null;
            string filePath = string.Empty;

            try
            {
                filePath = GetFilePath();
                logFactory = new LogFactory();

                if (File.Exists(filePath))
                {
                    logFactory.Configuration = new XmlLoggingConfiguration(filePath, logFactory);
                }
            }
            catch (Exception)
            {
                // A failure while locating or parsing the file falls back to a fresh unconfigured
                // factory instead of propagating.
                logFactory = new LogFactory();
            }

            return logFactory;
        }

        #endregion Methods
    }
}
