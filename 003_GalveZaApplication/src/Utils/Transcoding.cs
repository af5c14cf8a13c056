/*
 * Runs an external transcoder on a pool thread while a modal progress dialog blocks the caller.
 * Each public method stores the paths and options in instance fields, queues doTranscoding with
 * the dialog as its state, then shows the dialog. The worker reads those fields, parses the
 * transcoder's standard error for total and elapsed time, and reports progress through the
 * IProgressCallback interface.
 */
using System;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Windows.Forms;

using ZenneNexPCommon.Application.Context;
using GalveZa.Application.Core;
using ZenneNexPCommon.Application.Utils;

namespace GalveZa.Application.Utils
{
	public class Transcoding
	{
		#region attributes

		private string cmd = String.Empty;

		/// <summary>
		/// Arguments are input options, quoted source path, output options, then quoted destination
		/// path.
		/// </summary>
		private const string argTemplate = "{0} -i \"{1}\" {2} \"{3}\"";
		private string inputOptions;
		private string outputOptions;
		private FileInfo src;
		private FileInfo dst;
		
		#endregion

		#region constructor

		public Transcoding()
		{		
		}
		
		#endregion

		#region methods

		public void TranscodeFile(ApplicationManager appMan, IWin32Window parentWindow, FileInfo source, FileInfo destination,int Height,int Width)
		{
			src			    = source;
			dst			    = destination;
			cmd				= appMan.Configuration.TranscoderExePath;
			inputOptions	= appMan.Configuration.TranscoderInputFileOptions;
			// A frame size is appended, so Width 640 and Height 480 add " -s 640x480".
			outputOptions	= appMan.Configuration.TranscoderOutputFileOptions+" -s "+Width+"x"+Height;

			GalveZa.Application.Gui.Forms.ProgressIndicator dlg = new GalveZa.Application.Gui.Forms.ProgressIndicator();
			
			// The work is queued first because ShowDialog blocks this thread until the dialog
			// closes.
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.doTranscoding), dlg);

			dlg.ShowDialog(parentWindow);
		}
		private void doTranscoding(object status)
		{                  

			// Matches text such as "Duration: 00:01:30.50,", which TimeSpan.Parse then reads.
			Regex durationRE			    = new Regex(@"Duration: (?<Duration>[0-9:.]+),");
			Regex timeRE					= new Regex(@"time=(?<Seconds>[0-9]+)\.(?<MilliSeconds>[0-9]+) ");
			
			// Set processing values
			IProgressCallback ProcessingStatus	= status as IProgressCallback;
			
			ProcessStartInfo psi = new ProcessStartInfo(cmd, String.Format(argTemplate, inputOptions, src.FullName, outputOptions, dst.FullName));
			psi.UseShellExecute			 = false;
			psi.RedirectStandardOutput	 = true;
			psi.RedirectStandardError	 = true;
			psi.CreateNoWindow			 = true;

			// Starts at 100 ticks, so the progress division has a non-zero divisor before any
			// Duration line is seen.
			TimeSpan duration				 = new TimeSpan(100);
			TimeSpan elapsed				 = new TimeSpan();
		  
			try
			{
				using(Process encoder = new Process())
				{
					ProcessingStatus.Begin(0,100);
					
					ProcessingStatus.SetText("Transcoding ...");

					encoder.StartInfo = psi;
					
					encoder.Start();
					//wait for the encoder to exit
					do
					{
						// A null line means standard error has closed.
						string str = encoder.StandardError.ReadLine();

						if(str == null)
							break;

						Match m;

						m = durationRE.Match(str);
						if (m.Success)
						{
							duration = TimeSpan.Parse(m.Groups["Duration"].Value);
						}
						else
						{
							m = timeRE.Match(str);
							if (m.Success)
							{
								elapsed = new TimeSpan(0, 0, 0, int.Parse(m.Groups["Seconds"].Value), int.Parse(m.Groups["MilliSeconds"].Value));
							}
						}
						ProcessingStatus.SetText(String.Format("{0} / {1}", elapsed.TotalMilliseconds, duration.TotalMilliseconds));
						// For example, 45000 elapsed and 90000 total milliseconds give 50 percent.
						int ProcessingStatus_Progress	= (int) ((elapsed.TotalMilliseconds / duration.TotalMilliseconds) * 100);

						if(ProcessingStatus_Progress > 100)
							ProcessingStatus_Progress = 100;

						ProcessingStatus.StepTo(ProcessingStatus_Progress);
						
						// Aborting kills the encoder and returns, skipping the empty-output
						// cleanup below.
						if(ProcessingStatus.IsAborting)
						{
							encoder.Kill();
							return;
						}
					}
					while(!encoder.StandardError.EndOfStream);
				}

				// A zero-length output file is removed.
				if(dst.Exists && (0 == dst.Length))
					dst.Delete();

			}
			catch (ThreadAbortException tae)
			{
				ErrorLogger.SharedLogError("Error while transcoding.", tae);
				return;
			}
			catch(ThreadInterruptedException tie)
			{
				ErrorLogger.SharedLogError("Error while transcoding.", tie);
				return;
			}
			catch(Exception ex)
			{
				ErrorLogger.SharedLogError("Error while transcoding.", ex);
				return;
			}
			finally
			{
				// End runs on every exit path, including abort and logged errors.
				if(ProcessingStatus != null)
				{
					ProcessingStatus.End();
				}
			}
			
		}
		/// <summary>
		/// Same flow as TranscodeFile, but the configured output options are used without a frame
		/// size.
		/// </summary>
		public void TranscodeAudioFile(ApplicationManager appMan, IWin32Window parentWindow, FileInfo source, FileInfo destination)
		{
			src			    = source;
			dst			    = destination;
			cmd				= appMan.Configuration.TranscoderExePath;
			inputOptions	= appMan.Configuration.TranscoderInputFileOptions;
			outputOptions	= appMan.Configuration.TranscoderOutputFileOptions;
			GalveZa.Application.Gui.Forms.ProgressIndicator dlg = new GalveZa.Application.Gui.Forms.ProgressIndicator();
			
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.doTranscoding), dlg);

			dlg.ShowDialog(parentWindow);
		}
		#endregion

	}
}
