using System;
using System.Collections;
using System.IO;
using System.Xml;

using ZenneNexPCommon.Application.Context;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksums;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Core.Io
{
	/// <summary>
	/// The class is all static (this is a utilities class).  It saves scenario data.
	/// </summary>
	public class ScenarioSaver
	{
		/// <summary>
		/// Name of file in working directory that contains the scenario description.
		/// </summary>
		public const string ScenarioDataFilename = "scenario.xml";

		/// <summary>
		/// Name of file in working directory that contains the scenario config.
		/// </summary>
		public const string ScenarioConfigFilename = "scenario.config.xml";

		#region Constants

		/// <summary>
		/// Level 6 on SharpZipLib's 0 to 9 scale.
		/// </summary>
		private const int COMPRESSION_LVL = 6;		

		#endregion /Constants	

		#region Events

		/// <summary>
		/// Raised each time another file has been added to the scenario zip file.
		/// </summary>
		public static event ScenarioIOProgressEventHandler ProgressChanged;

		private static void FireProgressChanged( ScenarioIOProgressEventArgs e )
		{
			if ( null != ProgressChanged )
				ProgressChanged( e );
		}

		#endregion /Events

		#region Public Methods
		/// <summary>
		/// Saves the given scenario in the given scenario working file.  The saved scenario will
		/// be a zip file containing the files of the scenario directory, the icons, the media
		/// and the html files of the scenario.
		/// </summary>
		/// <param name="scenarioData">Scenario to save</param>
		/// <param name="outputFile">filename for the file to save the scenario in.</param>
		public static void SaveScenario( Scenario scenarioData, String outputFile )
		{
			// The XML is written into the scenario directory first, so the directory listing taken
			// while zipping includes the fresh scenario.xml.
			saveScenarioXml( scenarioData, System.IO.Path.Combine( ApplicationManager.ScenarioDirectory, ScenarioDataFilename ) );
			ZipScenario( outputFile, false );
		}

		/// <summary>
		/// Saves the given scenario in the given scenario working file.  The zip file is protected with a password.
		/// It contains all the scenario content(icons, media, scenario data, etc...).
		/// </summary>
		/// <param name="scenarioData">Scenario to save</param>
		/// <param name="outputFile">filename for the file to save the scenario in.</param>
		public static void SaveLockedScenario( Scenario scenarioData, String outputFile )
		{
			saveScenarioXml( scenarioData, System.IO.Path.Combine( ApplicationManager.ScenarioDirectory, ScenarioDataFilename ) );
			ZipScenario( outputFile, true );
		}
		#endregion Public Methods

		#region Private Methods	
		
		/// <summary>
		/// This method zips the scenario files into the given output file.
		/// This method also has the option of protecting the zip file with a password.
		/// </summary>
		/// <param name="outputFile">Path and filename of the file to create</param>
		/// <param name="usePass">Use Password or not</param>
		private static void ZipScenario( string outputFile, bool usePass )
		{
			// Stays empty when the scenario directory is missing, so only media, icon and HTML
			// files are zipped.
			string[] directoryFiles = new String[ 0 ];
			// The scenario directory may not exist, e.g. for a secondary ending sequence
			if ( System.IO.Directory.Exists( ApplicationManager.ScenarioDirectory ) )
			{
				directoryFiles = Directory.GetFiles( ApplicationManager.ScenarioDirectory );
			}
			string[] mediaFiles = ScenarioUtils.GetAllMediaFilePaths();
			string[] iconFiles = ScenarioUtils.GetAllIconPaths();
			string[] htmlFiles = ScenarioUtils.GetAllHtmlFilePaths();

			ArrayList fileList = new ArrayList();
			fileList.AddRange( directoryFiles );
			fileList.AddRange( iconFiles );
			fileList.AddRange( mediaFiles );
			fileList.AddRange( htmlFiles );
			
			string[] files = (string[])fileList.ToArray( typeof( string ) );


			// Doubles avoid integer division. 3 of 8 files gives 37.5, which Convert.ToInt32
			// rounds to 38.
			double numFiles = fileList.Count;
			double fileNum = 0;
			Crc32 crc = new Crc32();

			ZipOutputStream zOutStream = null;
			try
			{
				zOutStream = new ZipOutputStream( System.IO.File.Create( outputFile ) );

				if ( usePass )
					zOutStream.Password = "PLACEHOLDER_ZIP_PASSWORD";

				zOutStream.SetLevel( COMPRESSION_LVL );

				ArrayList failedFileNames = new ArrayList();
				bool exceptionOccurred = false;
				foreach ( string filename in files )
				{
					try
					{
						// ReadWrite sharing lets files that are open elsewhere still be read.
						using ( FileStream fileStream = new FileStream( filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite ) )
						{
							byte[] buffer = new byte[ fileStream.Length ];
							fileStream.Read( buffer, 0, buffer.Length );

							// Entry names strip the scenario directory and the separator that
							// follows it, so every path must lie under that directory. Otherwise
							// the name is wrong or Substring throws, and the file lands in the
							// failed list.
							ZipEntry zEntry = new ZipEntry( filename.Substring( ApplicationManager.ScenarioDirectory.Length + 1 ) );
							zEntry.DateTime = DateTime.Now;
							zEntry.Size = fileStream.Length;

							crc.Reset();
							crc.Update( buffer );
							zEntry.Crc = crc.Value;

							zOutStream.PutNextEntry( zEntry );
							zOutStream.Write( buffer, 0, buffer.Length );
							fileNum++;

							FireProgressChanged( new ScenarioIOProgressEventArgs( Convert.ToInt32( fileNum / numFiles * 100 ) ) );
						}
					}
					catch ( System.Exception )
					{
						// One failure does not stop the loop; all failed names are reported
						// together once every file has been tried.
						failedFileNames.Add( filename );
						exceptionOccurred = true;
					}
				}

				if ( exceptionOccurred )
				{
					throw new ZipScenarioException( "Error occurred while compressing one or more files.", (string[])failedFileNames.ToArray( typeof( string ) ) );
				}
			}
			finally
			{
				if ( null != zOutStream )
				{
					// Runs even after a failure, so the zip is finished with the entries that
					// succeeded.
					zOutStream.Finish();
					zOutStream.Close();
				}
			}
		}
		
		/// <summary>
		/// This method saves the xml to the given file using a StreamWriter and an XmlTextWriter.
		/// </summary>
		/// <param name="savingObject">This can be any object that can write itself to Xml.  The object
		/// itself is responsible for writing the start and end document tags.  The object is also
		/// responsible for writing all of its children at a block and should not upset the existing
		/// xml document structure by doing things like writing the end of teh xml document in a
		/// non-expected place.</param>
		/// <param name="xmlFilename">The file to place the Xml into</param>
		private static void saveScenarioXml( ICanWriteXml savingObject, String xmlFilename )
		{// this should be running in the working directory.  Don't want to pass in a scenario id...

			using ( StreamWriter writer = new StreamWriter( xmlFilename ) )
			{
				// The object must write the root element itself; Close writes any open end tags.
				XmlTextWriter xmlWriter = new XmlTextWriter( writer );

				xmlWriter.Formatting = System.Xml.Formatting.Indented;
				xmlWriter.WriteStartDocument();

				savingObject.WriteXml( xmlWriter );

				xmlWriter.Close();
			}
		}
		#endregion /Private Methods		
	}

	public class ZipScenarioException : ApplicationException
	{
		/// <summary>
		/// Null when built with the message-only constructor.
		/// </summary>
		public string[] FailedFilenames;
		
		public ZipScenarioException(string message)
			: base( message )
		{}

		public ZipScenarioException( string[] failedFilenames )
		{
			FailedFilenames = failedFilenames;
		}

		public ZipScenarioException( string message, string[] failedFilenames )
			: base( message )
		{
			FailedFilenames = failedFilenames;
		}

		public ZipScenarioException( string message, Exception innerException, string[] failedFilenames )
			: base( message, innerException )
		{
			FailedFilenames = failedFilenames;
		}
	}
}
