/*
 * Gives the process one shared logger that wraps each call in an Enterprise Library LogEntry with
 * a severity and a fixed title. Each entry is written through a writer that is created and
 * disposed for that entry alone.
 */
using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Planet.Torvovel.TimeClock.Common
{
	public sealed class Logger : IDisposable
	{
		static readonly string _version = DeploymentInfo.ToString() + " [Server]";

        static LogWriterFactory _factory;

		private static readonly Lazy<Logger> lazy =
			new Lazy<Logger>(() => new Logger());

		public static Logger Instance { get { return lazy.Value; } }

		private Logger()
		{
			_factory = new LogWriterFactory();
		}

		public void Critical(string message)
		{
			Write(message, TraceEventType.Critical);
		}

		public void Error(string location, Exception ex)
		{
			// A location of "/api/x" produces "RequestUri: /api/x", a line break, and then the
			// exception's full ToString text.
			Error(string.Format("RequestUri: {0}\r\n{1}", location, ex.ToString()));
		}

		void Error(string message)
		{
			Write(message, TraceEventType.Error);
		}

		public void Warning(string message)
		{
			Write(message, TraceEventType.Warning);
		}

		public void Information(string message)
		{
			Write(message, TraceEventType.Information);
		}

		public void Verbose(string message)
		{
			Write(message, TraceEventType.Verbose);
		}

		void Write(string message, TraceEventType severity)
		{
			var logEntry =
				new LogEntry
					{
						Message = message,
						Severity = severity,
						Title = _version,
					};

			// The private constructor means every caller goes through Instance, so all threads
			// share this single lock and writes are serialised.
			lock (this)
			{
				Write(logEntry);
			}
		}

		void Write(LogEntry logEntry)
		{
            using (var _writer = _factory.Create())
            {
                _writer.Write(logEntry);
            }
		}

		~Logger()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool disposing)
		{
			if (disposing)
			using (_factory)
			{
				_factory = null;
			}
		}
	}
}
