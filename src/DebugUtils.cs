using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.IO;
using System.Collections.Concurrent;

namespace Agilent.MassSpectrometry.DataAnalysis
{
	/// <summary>
	/// Static logger that formats a line, queues it, then drains the whole queue to one shared log
	/// file under a lock.
	/// </summary>
	public class DebugUtils
	{
		/// <summary>
		/// Set lazily on the first Write; the null check and assignment are not under the lock, so
		/// two threads may both compute the same path.
		/// </summary>
		private static string m_outputFilePath;
		//changing this variable should be done to best detect if the counter is keeping track correctly
		private static DateTime[] m_DateTimeLastEntry = new DateTime[100];
		/// <summary>
		/// Serializes file opens, so only one thread at a time drains the queue into the file.
		/// </summary>
		private static readonly object m_writeLock = new object();
		/// <summary>
		/// Lines are queued before the lock, so a line queued by one thread may be written by
		/// another thread's drain; order follows enqueue order.
		/// </summary>
		private static readonly ConcurrentQueue<string> m_outputQueue = new ConcurrentQueue<string>();

		/// <exclude />
		/// <summary>
		/// Write a string out along with a timestamp and information on which method called the write
		/// Output is sent to the debug log file
		/// </summary>
		/// <param name="counter">Index of the counter used to measure the time since the last entry</param>
		/// <param name="s">string to write out</param>
		/// <param name="addMethodName">True to add the name of the current method</param>
		/// <param name="addCallingMethod">True to add the name of the calling method</param>
		/// <param name="stackTraceFrame">Stack frame of the method to report</param>
		/// <param name="showStacktrace">True to show the stack trace</param>
		public static string Write(int counter, string s, bool addMethodName = true, bool addCallingMethod = false, int stackTraceFrame = 1, bool showStacktrace = false)
		{
			// Resolving the path also creates the log directory, so that work happens only on the
			// first call.
			if (string.IsNullOrEmpty(m_outputFilePath))
			{
				m_outputFilePath = CreateOutputFile();
			}

			// get timeStamp to keep track of how long one operation takes
			DateTime currentTime = DateTime.Now;

			// REALTIME: get the realtime timestamp
			string timestamp = $"{currentTime:HH:mm:ss.fff}";

			string methodName = "";
			string callingMethodName = "";
			if (addMethodName)
			{
				// Frame 0 is Write itself; stackTraceFrame picks which caller is reported, so
				// wrappers must add one frame per layer.
				StackTrace callStack = new StackTrace();

				// NOTE: callStack.GetFrame(0).GetMethod() is the current method
				// that was called from this file (DebugUtils.cs)

				// this method's name (e.g. LblFrameworkLog.Write())
				MethodBase thisMethod = callStack.GetFrame(stackTraceFrame).GetMethod();
				// ReflectedType can be null for dynamic methods; the class part is then left empty
				// instead of throwing.
				string thisMethodClass = thisMethod.ReflectedType?.Name;
				methodName = $"\t{thisMethodClass}.{thisMethod.Name}()"; // the name of the current method that called Write() (e.g. LblFrameworkLog.Info()

				// the calling method name (e.g. ThreeQuadScanMethodPlate.Run())
				if (addCallingMethod)
				{
					// No bounds check here: if the stack is shallower than stackTraceFrame + 1,
					// GetFrame returns null and GetMethod throws.
					MethodBase callingMethod = callStack.GetFrame(stackTraceFrame + 1).GetMethod();
					callingMethodName = $"...CALLED BY: {callingMethod.ReflectedType?.Name}.{callingMethod.Name}";
				}
			}

			// Print STACKTRACE
			string strStackTrace = "";
			if (showStacktrace)
			{
				StackTrace stackTrace = new StackTrace();
				strStackTrace = $"\nStacktrace:\n{stackTrace}";  // calls ToString() implicitly
			}


			// milliseconds since the last entry; -1 if more than 100 seconds went by
			double msRounded = Math.Round((currentTime - m_DateTimeLastEntry[counter]).TotalMilliseconds);
			// An unused counter slot holds DateTime.MinValue, so its first entry always prints -1;
			// counter must be between 0 and 99.
			int msAfterLastEvent = msRounded > 100000 ? -1 : (int)msRounded;
			string outputString = $"{timestamp}\t{msAfterLastEvent}{methodName}{callingMethodName}\t--- {s}{strStackTrace}";


			// Record the current time so that the next output can detect if too much time went by
			m_DateTimeLastEntry[counter] = currentTime;

			// Send it to the log file through the output queue
			m_outputQueue.Enqueue(outputString);

			// A lock-free enqueue followed by a locked drain means a thread may find the queue
			// already emptied by another thread and write nothing.
			lock (m_writeLock)
			{
				WriteQueue();
			}

			return outputString;
		}

		/// <summary>
		/// Passes frame 2 because this overload adds one more frame between the caller and the
		/// stack walk.
		/// </summary>
		public static string Write(string s, bool addMethodName = true, bool addCallingMethod = false, bool showStackTrace = false)
		{
			return Write(0, s, addMethodName, addCallingMethod, 2, showStackTrace);
		}

		private static string CreateOutputFile()
		{
			string logFileNameDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Agilent", "LogFiles");

			// Make sure the directory exists. Other tools, like .NET log files write to the same directory
			if (!Directory.Exists(logFileNameDir))
				Directory.CreateDirectory(logFileNameDir);

			string logFileName = Path.Combine(logFileNameDir, "Agilent_debug.log");
			return logFileName;
		}

		/// <summary>
		/// Retries the open up to 10 times, 50 ms apart (about 0.5 s), and returns null if the file
		/// stays locked.
		/// </summary>
		private static FileStream WaitForFile(string fullPath, FileMode mode, FileAccess access, FileShare share)
		{
			for (int numTries = 0; numTries < 10; numTries++)
			{
				FileStream fs = null;

				try
				{
					fs = new FileStream(fullPath, mode, access, share);
					return fs;
				}
				catch (IOException)
				{
					// fs is always null here because the constructor threw before assignment.
					if (fs != null)
					{
						fs.Dispose();
					}

					Thread.Sleep(50);
				}
			}

			return null;
		}

		private static void WriteQueue()
		{
			// Wait util we hopefully have acquired the file all for ourselves
			FileStream stream = WaitForFile(m_outputFilePath, FileMode.Append, FileAccess.Write, FileShare.Read);

			try
			{
				// A null stream from WaitForFile makes the StreamWriter constructor throw; the
				// catch logs it, and the queued lines stay for the next Write.
				using (StreamWriter streamWriter = new StreamWriter(stream))
				{
					streamWriter.AutoFlush = true;

					// Dequeue all queued string and write to file
					while (!m_outputQueue.IsEmpty)
					{
						bool success = m_outputQueue.TryDequeue(out string outputString);

						if (success)
						{
							streamWriter.WriteLine(outputString);
						}
					}

					// With AutoFlush on, this is redundant, but it is harmless.
					streamWriter.Flush();
				}
			}
			catch (Exception exception)
			{
				// Failures go only to Trace, so logging never throws back to the caller.
				System.Diagnostics.Trace.WriteLine($"Error while writing to Agilent_debug text file. Details: {exception.GetBaseException()}");
			}
		}
	}
}
