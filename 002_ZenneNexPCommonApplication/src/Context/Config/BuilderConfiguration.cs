/*
 * Holds the builder's preferences as typed properties, fills them from appSettings by reflection
 * when constructed, and writes all of them back on request. The constructor and WriteKeysToConfig
 * both walk every public property and convert it with its TypeDescriptor converter in the
 * invariant culture, so each property name is its appSettings key and the stored text reads the
 * same under any culture. Each setter, and each write, raises BuilderSettingsChanged so listeners
 * can refresh. A stored value that fails to convert is logged and the field keeps its default.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Context.Config
{
	/// <summary>
	/// The builder's application settings, shown in the Preferences property grid and kept in the
	/// program's appSettings under the property names.
	/// </summary>
	public class BuilderConfiguration
	{
		/// <summary>
		/// These initial values are the settings whenever appSettings has no key for the property
		/// or its stored value fails to convert.
		/// </summary>
		private bool confirmScenarioObjectDelete = true;
		private bool disableEndScenarioInBuilder = false;
		private bool disablePrereqsInBuilder = false;
		private bool automaticBackupOnSave = true;
		private bool askToResizeImageIfTooBig = true;
		private bool keepAspectRatioOnResize = true;
		private bool showSplashScreen = true;
		private int recommendedMaximumImageWidth = 800;
		private int recommendedMaximumImageHeight = 600;
		private string externalCSSEditorExePath = "";
		private string externalHtmlEditorExePath = "";
		private string onlineHelpForPlayerUrl = "";
		private string transcoderExePath = "";
		private string transcoderInputFileOptions = "";
		private string transcoderOutputFileOptions = "";

		/// <summary>
		/// Raised by every property setter and after each WriteKeysToConfig, including one whose
		/// save failed.
		/// </summary>
		public event EventHandler BuilderSettingsChanged;

		/// <summary>
		/// Starts from the defaults, overridden by any value kept in appSettings.
		/// </summary>
		public BuilderConfiguration()
		{
			// Assigning through property.SetValue runs the setter and fireChanged, but no handler
			// can be attached while the constructor runs, so loading raises no event.
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				string stored = ConfigurationManager.AppSettings[property.Name];
				// A missing key yields null and leaves the default in place.
				if (null == stored) continue;
				try
				{
					// Invariant conversion pairs with ConvertToInvariantString in
					// WriteKeysToConfig, so a saved "800" or "True" reads back the same under any
					// machine culture.
					property.SetValue(this, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(stored), null);
				}
				catch (Exception e)
				{
					// One bad value is logged and skipped; the loop goes on with the remaining
					// properties.
					ErrorLogger.SharedLogError("Invalid setting " + property.Name + ": " + stored, e);
				}
			}
		}

		#region Builder

		[Category("Builder"), Description("Ask before a location, item or action is deleted.")]
		public bool ConfirmScenarioObjectDelete
		{
			get { return confirmScenarioObjectDelete; }
			// Like every setter here, it raises BuilderSettingsChanged even when the value is
			// unchanged.
			set { confirmScenarioObjectDelete = value; fireChanged(); }
		}

		[Category("Builder"), Description("Budget, deadline and final tasks do not end the scenario in the builder.")]
		public bool DisableEndScenarioInBuilder
		{
			get { return disableEndScenarioInBuilder; }
			set { disableEndScenarioInBuilder = value; fireChanged(); }
		}

		[Category("Builder"), Description("Show every location, item and action in the builder, whatever their prerequisites.")]
		public bool DisablePrereqsInBuilder
		{
			get { return disablePrereqsInBuilder; }
			set { disablePrereqsInBuilder = value; fireChanged(); }
		}

		[Category("Builder"), Description("Keep backups (.bak0 to .bak5) of a scenario file when it is saved over.")]
		public bool AutomaticBackupOnSave
		{
			get { return automaticBackupOnSave; }
			set { automaticBackupOnSave = value; fireChanged(); }
		}

		[Category("Builder"), Description("Show the splash screen when the program starts.")]
		public bool ShowSplashScreen
		{
			get { return showSplashScreen; }
			set { showSplashScreen = value; fireChanged(); }
		}

		[Category("Builder"), Description("Address of the player's online help.")]
		public string OnlineHelpForPlayerUrl
		{
			get { return onlineHelpForPlayerUrl; }
			// A null becomes "", so the string settings are never null when read or converted for
			// saving.
			set { onlineHelpForPlayerUrl = value ?? ""; fireChanged(); }
		}

		#endregion

		#region Images

		[Category("Images"), Description("Offer to resize an image larger than the recommended size.")]
		public bool AskToResizeImageIfTooBig
		{
			get { return askToResizeImageIfTooBig; }
			set { askToResizeImageIfTooBig = value; fireChanged(); }
		}

		[Category("Images"), Description("Keep an image's aspect ratio when it is resized.")]
		public bool KeepAspectRatioOnResize
		{
			get { return keepAspectRatioOnResize; }
			set { keepAspectRatioOnResize = value; fireChanged(); }
		}

		[Category("Images"), Description("Recommended maximum image width, in pixels.")]
		public int RecommendedMaximumImageWidth
		{
			get { return recommendedMaximumImageWidth; }
			set { recommendedMaximumImageWidth = value; fireChanged(); }
		}

		[Category("Images"), Description("Recommended maximum image height, in pixels.")]
		public int RecommendedMaximumImageHeight
		{
			get { return recommendedMaximumImageHeight; }
			set { recommendedMaximumImageHeight = value; fireChanged(); }
		}

		#endregion

		#region External programs

		[Category("External programs"), Description("Program that edits the scenario style sheet.")]
		public string ExternalCSSEditorExePath
		{
			get { return externalCSSEditorExePath; }
			set { externalCSSEditorExePath = value ?? ""; fireChanged(); }
		}

		[Category("External programs"), Description("Program that edits content pages.")]
		public string ExternalHtmlEditorExePath
		{
			get { return externalHtmlEditorExePath; }
			set { externalHtmlEditorExePath = value ?? ""; fireChanged(); }
		}

		[Category("External programs"), Description("Program that transcodes media files.")]
		public string TranscoderExePath
		{
			get { return transcoderExePath; }
			set { transcoderExePath = value ?? ""; fireChanged(); }
		}

		[Category("External programs"), Description("Transcoder options placed before the input file.")]
		public string TranscoderInputFileOptions
		{
			get { return transcoderInputFileOptions; }
			set { transcoderInputFileOptions = value ?? ""; fireChanged(); }
		}

		[Category("External programs"), Description("Transcoder options placed before the output file.")]
		public string TranscoderOutputFileOptions
		{
			get { return transcoderOutputFileOptions; }
			set { transcoderOutputFileOptions = value ?? ""; fireChanged(); }
		}

		#endregion

		/// <summary>
		/// Stores every setting in the program's appSettings.
		/// </summary>
		public void WriteKeysToConfig()
		{
			try
			{
				// ConfigurationUserLevel.None opens the program's own .config file rather than a
				// per-user one.
				System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
				foreach (PropertyInfo property in GetType().GetProperties())
				{
					string value = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(property.GetValue(this, null));
					// Removing first ensures the key ends up holding only the current value,
					// whether or not it was already present.
					config.AppSettings.Settings.Remove(property.Name);
					config.AppSettings.Settings.Add(property.Name, value);
				}
				// RefreshSection drops the cached appSettings so later reads through
				// ConfigurationManager, such as a new BuilderConfiguration, see the saved values.
				config.Save(ConfigurationSaveMode.Modified);
				ConfigurationManager.RefreshSection("appSettings");
			}
			catch (Exception e)
			{
				ErrorLogger.SharedLogError("Could not write the builder settings.", e);
			}
			// Placed after the try, so listeners are notified even when the save failed and was
			// only logged.
			fireChanged();
		}

		private void fireChanged()
		{
			if (null != BuilderSettingsChanged)
				BuilderSettingsChanged(this, EventArgs.Empty);
		}
	}
}
