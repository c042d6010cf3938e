/*
 * Reads the file written by the first rolling flat-file trace listener in the logging
 * configuration. It splits the file into entries bounded by that listener's header and footer
 * lines and returns up to the requested number, newest first. If no such listener exists, or its
 * file name, header or footer is empty, the result is an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Web;
using Planet.Torvovel.TimeClock.Common;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using System.IO;

namespace Planet.Torvovel.TimeClock.Web.UI
{
    public class LoggingHelper
    {
        public static List<string> GetLogTrace(int maxNbrRecords)
        {
            List<string> output = new List<string>();

            LoggingSettings settings = (LoggingSettings)ConfigurationManager.GetSection("loggingConfiguration");
            string fileName = string.Empty;
            string header = string.Empty;
            string footer = string.Empty;

            // The exact type comparison skips subclasses of RollingFlatFileTraceListenerData, and
            // the break keeps only the first match.
            foreach (TraceListenerData listener in settings.TraceListeners)
            {
                if (listener.GetType() == typeof(RollingFlatFileTraceListenerData))
                {
                    RollingFlatFileTraceListenerData fileListener = (RollingFlatFileTraceListenerData)listener;
                    fileName = fileListener.FileName;
                    header = fileListener.Header;
                    footer = fileListener.Footer;

                    break;
                }
            }

            if(!string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(header) && !string.IsNullOrEmpty(footer))
            {
                // Makes a relative log file name resolve against the application root. This
                // changes the current directory for the whole process.
                Directory.SetCurrentDirectory(HttpContext.Current.Server.MapPath("~"));
                StringBuilder sb = new StringBuilder();
                // FileShare.ReadWrite allows reading while the logger still holds the file open
                // for writing.
                using (StreamReader sr = new StreamReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    string line = sr.ReadLine();
                    bool isHeader = true;
                    while (line != null)
                    {
                        // Blank lines are dropped, so they never appear in entries and never match
                        // the header or footer.
                        if (!string.IsNullOrEmpty(line))
                        {
                            sb.Append(line + "\n");

                            // An entry closes on every footer line. Lines before a header are kept
                            // in the buffer and become part of the next entry, and trailing lines
                            // with no footer are never returned.
                            if (line == header && isHeader)
                                isHeader = false;
                            else if (line == footer)
                            {
                                isHeader = true;
                                // Inserting at 0 reverses file order. For entries A, B, C with
                                // maxNbrRecords 2, output is [C, B, A] and the result is [C, B].
                                output.Insert(0, sb.ToString());
                                sb.Clear();
                            }
                        }

                        line = sr.ReadLine();
                    }
                }
            }

            return output.Take(maxNbrRecords).ToList();
        }
    }
}
