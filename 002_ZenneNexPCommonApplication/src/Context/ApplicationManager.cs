/*
 * Sets up a per-user scenario workspace and connects a ScenarioTracker, a stylesheet
 * configuration, a DebriefManager and a ReportKeeper. It then serves as the entry point for
 * loading, saving and backing up scenarios, and for copying images into the workspace. The
 * constructor wipes and rebuilds the workspace directory tree before any scenario exists, and each
 * unload rebuilds it again. Tracker change events set a dirty flag that loads and saves clear. A
 * scenario switch moves the mail handlers from the outgoing scenario to the incoming one and
 * pushes its mail server and recipient into ReportKeeper. The static directory fields are assigned
 * by the instance constructor, so the static image loaders depend on an instance having been
 * built.
 */
using System;
using System.IO;
using Path = System.IO.Path;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Configuration;
using System.Resources;
using System.Reflection;
using ZenneNexPCommon.Application.Context.Config;
using ZenneNexPCommon.Application.Core;
using ZenneNexPCommon.Application.Core.Io;

using ZenneNexPCommon.Application.Utils;

using System.Web.Mail;
using System.Net.Mail;

using System.Drawing;
using System.Drawing.Imaging;

namespace ZenneNexPCommon.Application.Context
{
	/// <summary>
	/// Provides application level capabilities. Acts as a repository for data access. Singleton.
	/// </summary>
	/// <remarks>
	/// This class is quite weighty and a lot of developers would consider this to be a "bad thing". 
	/// However, it is acknowledged that it could be split into several smaller manager classes with
	/// a lot of juggling to get access to the availability as the application grows.
	/// </remarks>
	public abstract class ApplicationManager
	{
		#region Constructor
		
		/// <summary>
		/// The order matters here. The directory fields must be set before createScenarioWorkspace
		/// runs and before the debrief path is built. DebriefManager must exist before
		/// ReportKeeper, which takes it, and ReportKeeper copies ScenarioDirectory into a field
		/// while it is constructed. A missing AllowRepeatedContentPages setting reads as null,
		/// which Convert.ToBoolean turns into false; text that is not a Boolean throws
		/// FormatException.
		/// </summary>
		public ApplicationManager()
		{
			// AppSetting for testing functionality. Not propogated to Settings file to avoid unintentional dev error.
			allowRepeatedContentPagesField = Convert.ToBoolean(ConfigurationSettings.AppSettings["AllowRepeatedContentPages"]);

			ApplicationDirectory	= System.Windows.Forms.Application.StartupPath;
			// The workspace is kept under the user's local application data folder, apart from the
			// startup directory.
			WorkingDirectory		= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SBLiBuilder");

			ScenarioDirectory		= Path.Combine(WorkingDirectory, "ScenarioData");
			
			// Deletes any ScenarioDirectory left from an earlier run and recreates its HTML, Media
			// and Media/Icons folders.
			createScenarioWorkspace();

			this.ScenarioTracker = new ScenarioTracker();
			StyleConfiguration = new StyleSheetConfiguration();
			DebriefManager = new DebriefManager(ScenarioTracker);
			// Resolves to ScenarioDirectory/HTML/debrief.html, inside the workspace that every
			// unload rebuilds.
			DebriefManager.DebriefHtmlFile = new FileInfo(Path.Combine(Path.Combine(ScenarioDirectory, HTMLSubDirectory), DebriefManager.DebriefFilename)); 
			
			ReportKeeper = new ReportKeeper(ScenarioTracker, DebriefManager);

			// The ReportKeeper setter stores a lowercase copy and rejects the empty string.
			ReportKeeper.Username = Environment.UserName;

			// BuilderSettingsChanged event handling
			Configuration.BuilderSettingsChanged += new EventHandler(Configuration_BuilderSettingsChanged);

			// Dirty flag event handling
			this.ScenarioTracker.ItemChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(appManager_ScenObjChange);
			this.ScenarioTracker.LocationChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(appManager_ScenObjChange);
			this.ScenarioTracker.LocationMapChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(appManager_ScenObjChange);
			this.ScenarioTracker.ScenarioTimeChanged += new EventHandler(appManager_ScenTimeChange);
			this.ScenarioTracker.ActionChanged += new ScenarioTracker.ScenarioObjectChangeEventHandler(appManager_ScenObjChange);
			// Replacing the scenario does not mark it dirty; this handler only moves the mail
			// handlers and refreshes ReportKeeper.
			this.ScenarioTracker.ScenarioChanged	 += new ScenarioTracker.ScenarioObjectChangeEventHandler(ScenarioTracker_ScenarioChanged);
		}

		/// <summary>
		/// CurrentScenario is treated as the outgoing scenario and ChangedObject as the incoming
		/// one. Removing a freshly built EventHandler works because delegates compare equal by
		/// target and method. Without the swap, mail server or recipient edits on the new scenario
		/// would never reach ReportKeeper. Nothing happens while ReportKeeper is null.
		/// </summary>
		private void ScenarioTracker_ScenarioChanged(object sender, ScenarioObjectEventArgs e)
		{
			if(null != ReportKeeper)
			{
				Scenario incomingScenario = (Scenario)e.ChangedObject;
				Scenario currentScenario  = this.ScenarioTracker.CurrentScenario;

				// remove event handlers for last scenario
				currentScenario.ReportingEmailChanged -= new EventHandler(Scenario_ReportingEmailChanged);
				currentScenario.MailServerChanged -= new EventHandler(Scenario_MailServerChanged);

				// add event handlers for current scenario
				incomingScenario.ReportingEmailChanged += new EventHandler(Scenario_ReportingEmailChanged);
				incomingScenario.MailServerChanged += new EventHandler(Scenario_MailServerChanged);

				// reset email related properties 			
				ReportKeeper.MailServerAddress = ((Scenario)e.ChangedObject).MailServer;
				ReportKeeper.ToEmailAddress = ((Scenario)e.ChangedObject).ReportingEmail;
			}
		}

		/// <summary>
		/// Both mail handlers reread CurrentScenario rather than using the sender, so they pick up
		/// whichever scenario is current when the event fires.
		/// </summary>
		private void Scenario_MailServerChanged(object sender, EventArgs e)
		{
			ReportKeeper.MailServerAddress = this.ScenarioTracker.CurrentScenario.MailServer;
		}

		private void Scenario_ReportingEmailChanged(object sender, EventArgs e)
		{
			ReportKeeper.ToEmailAddress = this.ScenarioTracker.CurrentScenario.ReportingEmail;
		}

		
		// Destructor
		~ApplicationManager()
		{
			// Finalization wipes and recreates the workspace directory, the same way unloading a
			// scenario does.
			unLoadScenario();
		}
		#endregion //Constructor

		#region Fields

		/// <summary>
		/// Caps used by ExceedingTrialLimits; each one is compared with a strict greater-than, so
		/// reaching a cap is still allowed.
		/// </summary>
		public const int TrialActionLimit = 2;
		public const int TrialItemLimit = 2;
		public const int TrialLocationLimit = 3;

		public bool TrialMode = false;

		/// <summary> Indicates whether repeated content pages are allowed. Setting TRUE causes record IDs for content povided to still be unique. </summary>
		private bool allowRepeatedContentPagesField;

		/// <summary> This is the assembly version, constant for the life time of AppManager. </summary>
		public static Version CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version;




		/// <summary> Indicates whether the scenario has been modified or not. If the scenario is modified, should be TRUE.</summary>
		private bool dirty		= false;

		/// <summary> Keeps track of the last file name that a scenario file was either saved to or loaded from. String.Empty if created or saved "in memory". </summary>
		private string lastSavedAs = "";


		public const string BuilderEmbeddedResourcePath = "GalveZa.Application.EmbeddedResources.";
		public const string BuilderEmbeddedMediaPath	= "GalveZa.Application.EmbeddedResources.Media.";
		public const string CommonEmbeddedResourcePath	= "ZenneNexPCommon.Application.EmbeddedResources.";
		public const string CommonEmbeddedMediaPath		= "ZenneNexPCommon.Application.EmbeddedResources.Media.";

		public const string HTMLSubDirectory	= "HTML";
		public const string MediaSubDirectory	= "Media";
		public const string IconSubDirectory	= "Icons";

		public static char MoneySymbol = '$';	// for stuff like formatting scenario financial information

		/// <summary> Where the scenario data (media, html, xml) is stored locally.  </summary>
		public static string ApplicationDirectory;
		public static string ScenarioDirectory;
		public static string WorkingDirectory;

		public ScenarioTracker			ScenarioTracker;
		public StyleSheetConfiguration	StyleConfiguration;

		public ReportKeeper			ReportKeeper;
		public DebriefManager		DebriefManager;

		public string LastSavedAs
		{
			get { return lastSavedAs; }
		}

		public bool	AllowRepeatedContentPages
		{
			get { return allowRepeatedContentPagesField; }
		}


		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}

		/// <summary>
		/// Finds the largest location count on any map, the largest item count at any location, and
		/// the largest action count at any location or item. Each of these is checked against its
		/// cap. For example, a single map with 4 locations gives maxLocs 4 &gt; 3 and returns true.
		/// Three locations, with 2 items and 2 actions everywhere, returns false. An empty scenario
		/// leaves every maximum at 0.
		/// </summary>
		public bool ExceedingTrialLimits
		{
			get
			{
				int maxLocs = 0;
				int maxItems = 0;
				int maxActions = 0;

				// find max number of locations per map in the scenario
				foreach(LocationMap map in ScenarioTracker.GetAllLocationMaps())
				{
					if (map.LocationCount > maxLocs)
						maxLocs = map.LocationCount;
				}
				// find max number of items and actions per location in the scenario
				foreach (Location loc in ScenarioTracker.GetAllLocations())
				{
					if (loc.Items.Count > maxItems)
						maxItems = loc.Items.Count;
					if (loc.Actions().Count > maxActions)
						maxActions = loc.Actions().Count;
				}
				// find max number of actions per item in the scenario
				foreach (Item item in ScenarioTracker.GetAllItems())
				{
					if (item.Actions().Count > maxActions)
						maxActions = item.Actions().Count;
				}
				// check against trial limits
				bool exceeding = (maxLocs > TrialLocationLimit) || (maxItems > TrialItemLimit) || (maxActions > TrialActionLimit);

				return exceeding; 
			}
		}

		#endregion // Fields

		#region Development Localisation Strings 

		/// <summary> Set by the language specific derived instance.</summary>
		protected ResourceManager languageResources;

		public BuilderConfiguration Configuration = new BuilderConfiguration();

		public virtual string ApplicationName
		{
			get { return "SBL Interactive"; }
		}

		public virtual string ApplicationNameFileSystemSafe
		{
			get { return "SBLi"; }
		}

		/// <summary>
		/// Built from ApplicationNameFileSystemSafe plus a fixed version segment, so a derived
		/// class that overrides that name gets its own key; "SBLi" gives a path ending in
		/// SBLi\2.0.0.
		/// </summary>
		public string ApplicationRegistryKey
		{
			get { return @"Software\SYLETO\" + this.ApplicationNameFileSystemSafe + @"\" + "2.0.0"; }
		}

		/// <summary>
		/// languageResources is assigned by the derived class; until then this call dereferences
		/// null.
		/// </summary>
		public string GetLangString(string key)
		{
			return this.languageResources.GetString(key);
		}

		#endregion // localisation public methods.

		#region Data Source - public methods

		/// <summary>
		/// Converts an image file into a 64x64 GIF stored in ScenarioDirectory/Media/Icons under
		/// the source's base name; for example, C:\pics\photo.jpg becomes Media/Icons/photo.gif.
		/// Unlike LoadExternalImage, failures here are not caught, and nothing is written when the
		/// loader returns null.
		/// </summary>
		public static System.Drawing.Image LoadExternalIconImage(string fileName)
		{
					
			if (fileName == String.Empty)
			{
				throw new ArgumentException("Cannot be empty.", fileName);
			}
			
			FileInfo fileInfo = new FileInfo(fileName);
			
			string iconDir = Path.Combine(Path.Combine(ScenarioDirectory, ApplicationManager.MediaSubDirectory), ApplicationManager.IconSubDirectory);
			string iconFileName = fileInfo.Name.Replace(fileInfo.Extension, ".gif");
			FileInfo iconFileInfo = new FileInfo(Path.Combine(iconDir, iconFileName));
					
			IOUtils.EnsureDirectoryExists(iconDir);
			Image ic = ImageUtils.LoadImageAs64x64Icon(fileName);
			if (null != ic)
			{
				ic.Save(iconFileInfo.FullName, ImageFormat.Gif);
				// Resets the written file's attributes to Normal, clearing flags such as
				// read-only.
				File.SetAttributes(iconFileInfo.FullName, FileAttributes.Normal);
			}
			return ic;
		}

		/// <summary>
		/// Copies the external file into ScenarioDirectory/Media under its own name, overwriting
		/// any file already there, and returns an in-memory picture. The empty-name check throws
		/// before the try. Any later failure, such as a missing or undecodable file, is logged and
		/// yields null.
		/// </summary>
		public static System.Drawing.Image LoadExternalImage(string fileName)
		{
			if (fileName == String.Empty)
			{
				throw new ArgumentException("Cannot be empty.", fileName);
			}

			try
			{
				FileInfo fileInfo;
				fileInfo = new FileInfo(fileName);
				
				string imageDir = Path.Combine(ScenarioDirectory, ApplicationManager.MediaSubDirectory);
				FileInfo imageFileInfo = new FileInfo(Path.Combine(imageDir, fileInfo.Name));

				IOUtils.EnsureDirectoryExists(imageDir);
				fileInfo.CopyTo(imageFileInfo.FullName, true);
				// A file copy keeps the source's attributes, so without this a read-only source
				// would leave a read-only file in the workspace.
				File.SetAttributes(imageFileInfo.FullName, FileAttributes.Normal);

				Image img;

				// A Bitmap built from a stream needs that stream for its whole lifetime. The image
				// is therefore copied into a new Bitmap before both are disposed, and the returned
				// image no longer depends on the file.
				using(Stream s = File.OpenRead(fileName))
				using(Bitmap b = new Bitmap(s))
				{
					img = new Bitmap(b);
				}
				 return img;
			}
			catch(Exception e)
			{
				ErrorLogger.SharedLogError("Failed loading external image. " + fileName + " : ", e);
				return null;
			}
		}

		/// <summary>
		/// fileName is relative to ScenarioDirectory; errors propagate to the caller.
		/// </summary>
		public static System.Drawing.Image LoadInternalIconImage(string fileName)
		{
			if (fileName == String.Empty)
			{
				throw new ArgumentException("Cannot be empty.", fileName);
			}

			Image i = ImageUtils.LoadImageAs64x64Icon(Path.Combine(ScenarioDirectory, fileName));
			return i;
		}

		/// <summary>
		/// Reads a workspace-relative image the same way LoadExternalImage does, but without
		/// copying it; failures are logged and return null.
		/// </summary>
		public static System.Drawing.Image LoadInternalImage(string fileName)
		{
			if (fileName == String.Empty)
			{
				throw new ArgumentException("Cannot be empty.", fileName);
			}

			try
			{
				string imageFileFullName = Path.Combine(ScenarioDirectory, fileName);
				// The FromFile image is disposed at once, so it only makes the call throw when the
				// file cannot be decoded; the returned image comes from the stream copy below.
				Image img = Image.FromFile(imageFileFullName);
				img.Dispose();

				using(Stream s = File.OpenRead(imageFileFullName))
				using(Bitmap b = new Bitmap(s))
				{

					img = new Bitmap(b);
				}

				return img;
      
			}
			catch(Exception e)
			{
				ErrorLogger.SharedLogError("Failed loading internal image " + fileName + " : ", e);
				return null;
			}
		}

		#endregion Data Source - public methods

		#region Scenario File Manipulations

		/// <summary>
		/// Tracker state is reset before the workspace is rebuilt. Ids restart at 1 and the default
		/// stylesheet is loaded. lastSavedAs is cleared, so a later SaveScenario falls back to the
		/// default scenario name.
		/// </summary>
		public void LoadNewScenario()
		{
			ScenarioTracker.ResetState();
			ScenarioTracker.CurrentLocation = Location.Empty;
			
			if(Scenario.Empty != ScenarioTracker.CurrentScenario)
			{
				unLoadScenario();
			}

			SimpleIdGenerator.Initialise(1);
			ScenarioTracker.CurrentScenario = ScenarioLoader.LoadNewScenario(ScenarioDirectory);
			
			StyleConfiguration.LoadConfigFromDefaultStyleSheet();
			this.dirty = false;
			this.lastSavedAs = string.Empty;


		}

		/// <param name="fileName">String: The name of the file to load.</param>
		/// <returns>Void.</returns>
		/// <remarks>
		/// Loads a serialized XML text file into a Scenario object. Sets this as the current 
		/// scenario. 
		/// </remarks>
		public void LoadScenario(string fileName)
		{
			ScenarioTracker.ResetState();
			ScenarioTracker.CurrentLocation = Location.Empty;

			// The old workspace is wiped and rebuilt before the loader is handed
			// ScenarioDirectory, so media or HTML left by the previous scenario cannot mix with
			// the new one.
			if (null != ScenarioTracker.CurrentScenario)
				unLoadScenario();

			Scenario scen = null;
			scen = ScenarioLoader.LoadScenario(ScenarioDirectory, fileName);
			
			ScenarioTracker.CurrentScenario = scen;

			// The style configuration is read from scenario.css inside the workspace.
			StyleConfiguration.LoadConfigFromStyleSheet(Path.Combine(ScenarioDirectory, "scenario.css"));
			
			// reset the global id generator to the appropriate value
			int lastId = Int32.Parse(scen.Attributes["lastscenobjid"].ToString());
			// Reseeding from the saved lastscenobjid keeps new objects numbered after the ones
			// already in the file. A non-numeric value makes Int32.Parse throw after
			// CurrentScenario has already been replaced.
			SimpleIdGenerator.Initialise(lastId);
			ScenarioTracker.SelectInitialLocation();
			ScenarioTracker.OnScenarioStarted(EventArgs.Empty);			

			this.dirty = false;
			this.lastSavedAs = fileName;
		}

		/// <summary>
		/// Saves unlocked to the remembered file, with the usual backup setting. After
		/// LoadNewScenario this name is empty, and SaveScenarioAs replaces it with the default
		/// scenario name.
		/// </summary>
		public void SaveScenario()
		{
			SaveScenarioAs(this.lastSavedAs, false, false);
		}

		/// <summary>
		/// The backup runs first because it moves the existing file out of the way before the saver
		/// writes a new one. lastscenobjid is stamped so that a later LoadScenario can reseed the
		/// id generator. With rememberFilename false, lastSavedAs is left as it was. With keepDirty
		/// true, the dirty flag stays set, so such a copy does not count as a save.
		/// </summary>
		public void SaveScenarioAs(string filename, bool rememberFilename, bool keepDirty, bool locked, bool noBackup)
		{
			if (string.IsNullOrEmpty(filename))
			{
				filename = Constants.DefaultScenarioName;
			}

			if (Configuration.AutomaticBackupOnSave && !noBackup)
			{
				this.backupFile(filename);
			}

			this.StyleConfiguration.SaveConfigStyleSheetToWorking();
			
			Scenario scen = this.ScenarioTracker.CurrentScenario;
			
			// A scenario still carrying the default name is renamed to that name without its
			// extension.
			if (scen.Name == Constants.DefaultScenarioName)
			{
				scen.Name = System.IO.Path.GetFileNameWithoutExtension(Constants.DefaultScenarioName);
			}

			scen.Attributes["lastscenobjid"] = SimpleIdGenerator.GetLastId();
			
			scen.Attributes["lastsavedbyappversion"] = "2.0.0";
			
			if (!locked)
			{
				ScenarioSaver.SaveScenario(scen, filename);
			}else{
				ScenarioSaver.SaveLockedScenario(scen, filename);
			}

			if (rememberFilename)
			{
				this.lastSavedAs = filename;
			}
			if (!keepDirty)
			{
				this.dirty = false;
			}
		}

		/// <summary>
		/// A normal save-as: remembers the file name and clears the dirty flag.
		/// </summary>
		public void SaveScenarioAs(string filename, bool locked, bool noBackup)
		{
			this.SaveScenarioAs(filename, true, false, locked, noBackup);
		}

		/// <summary>
		/// Rotates backups. Counting down from 4, each existing .bak{i} moves to .bak{i+1} after
		/// that target is deleted, so an old .bak5 is overwritten; the file itself then becomes
		/// .bak0. Counting down matters: moving .bak0 first would land on a .bak1 that had not yet
		/// moved. For example, with s.xml.bak0 present, .bak0 becomes .bak1 and s.xml becomes
		/// .bak0. Each failure is logged and skipped. Nothing happens when the file does not exist.
		/// </summary>
		private void backupFile(string filename)
		{
			FileInfo f = new FileInfo(filename);

            
			if(f.Exists)
			{
				string bkFilename = string.Empty;
				for (int i = 4; i >= 0; i--)
				{
					bkFilename = f.FullName + ".bak" + i.ToString();

					try
					{
						if (File.Exists(bkFilename))
						{
							string bkFilenameNew = f.FullName + ".bak" + (i + 1).ToString();
							if (File.Exists(bkFilenameNew))
							{
								File.Delete(bkFilenameNew);
							}
							File.Move(bkFilename, bkFilenameNew);
						}
					}
					catch (Exception e)
					{
						ErrorLogger.SharedLogError("Failed moving old backup file. ", e);
					}
				}

				try
				{
					string bkFilenameFinal = f.FullName + ".bak0";
					if (File.Exists(bkFilenameFinal))
					{
						File.Delete(bkFilenameFinal);
					}
					// The original is moved rather than copied, which leaves its path free for the
					// saver.
					File.Move(f.FullName, bkFilenameFinal);
				}
				catch (Exception e)
				{
					ErrorLogger.SharedLogError("Failed making backup file. ", e);
				}
			}
		}

		#endregion // Scenario File Manipulations

		#region Media File Manipulations

		private void clearScenarioWorkspace()
		{
			IOUtils.DeleteDirectory(ScenarioDirectory, true);
		}

		/// <summary>
		/// Deletes the whole ScenarioDirectory and recreates the four folders. Creation errors are
		/// logged rather than thrown, so callers carry on even when no workspace exists.
		/// </summary>
		private void createScenarioWorkspace()
		{
			clearScenarioWorkspace();

			try
			{
				Directory.CreateDirectory(ScenarioDirectory);
				Directory.CreateDirectory(Path.Combine(ScenarioDirectory, HTMLSubDirectory));
				Directory.CreateDirectory(Path.Combine(ScenarioDirectory, MediaSubDirectory));
				Directory.CreateDirectory(Path.Combine(Path.Combine(ScenarioDirectory, MediaSubDirectory), IconSubDirectory));
        
			}
			catch (Exception e)
			{
				ErrorLogger.SharedLogError("Could not create working directory", e);
			}
		}

		/// <summary>
		/// Runs a full collection and then rebuilds the workspace, discarding everything the
		/// previous scenario left there.
		/// </summary>
		private void unLoadScenario()
		{
			GC.Collect();

			this.createScenarioWorkspace();
		}


		#endregion // Media File Manipulations


		#region Event Handlers

		/// <summary>
		/// Every tracked object or time change marks the scenario modified; only loading or saving
		/// clears the flag.
		/// </summary>
		private void appManager_ScenObjChange(object sender, ScenarioObjectEventArgs e)
		{
			this.dirty = true;
		}

		private void appManager_ScenTimeChange(object sender, EventArgs e)
		{
			this.dirty = true;
		}

		private void Configuration_BuilderSettingsChanged(object sender, EventArgs e)
		{
		}


		#endregion // Event Handlers


	}
}
