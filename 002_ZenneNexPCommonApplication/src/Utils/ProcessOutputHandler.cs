using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZenneNexPCommon.Application.Utils
{
   public class ProcessOutputHandler
   {
		public Queue<string> StandardOut = new Queue<string>();

		public Queue<string> StandardErr = new Queue<string>();

		private Process process;

		/// <summary>
		/// The constructor sets the redirect and window flags, so it must run before the process is
		/// started, or the StandardOutput and StandardError readers are not available.
		/// </summary>
		public ProcessOutputHandler(Process process)
		{
			this.process = process;
			this.process.StartInfo.UseShellExecute = false;
			this.process.StartInfo.RedirectStandardOutput = true;
			this.process.StartInfo.RedirectStandardError = true;
			this.process.StartInfo.CreateNoWindow = true;
		}

		/// <summary>
		/// This method blocks until stderr ends, so it is meant to run on its
		/// own thread. The queue is locked because a consumer on another thread may be dequeuing.
		/// </summary>
		public void ReadStdErr()
		{
			try
			{
				string outBuffer;
				// The loop reads until the stream ends, so lines still buffered after the
				// process exits are also queued.
				while ((outBuffer = process.StandardError.ReadLine()) != null)
				{
					lock (StandardErr)
					{
						StandardErr.Enqueue(outBuffer);
					}
				}
			}
			catch(InvalidOperationException)
			{
				//ignore it, it means the stream is closed which is fine
			}
		}

		/// <summary>
		/// This is the same pattern as ReadStdErr for stdout. Run the two readers on separate
		/// threads so that a full pipe on one stream cannot stall the other.
		/// </summary>
		public void ReadStdOut()
		{
			try
			{
				string outBuffer;
				while ((outBuffer = process.StandardOutput.ReadLine()) != null)
				{
					lock (StandardOut)
					{
						StandardOut.Enqueue(outBuffer);
					}
				}
			}
			catch(InvalidOperationException)
			{
				//we ignore this, it just means that the processes std out is closed which is fine.
			}
		}
   }
}
