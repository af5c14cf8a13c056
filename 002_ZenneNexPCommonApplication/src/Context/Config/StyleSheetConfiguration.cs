/*
 * Keeps one colour for each CSS class set up in the constructor and moves them between the colour
 * properties and a style sheet's text with regular expressions. Loading stores the whole text and
 * pulls out each known class's color or background-color value; saving edits that stored text,
 * changing or adding just those declarations and appending rules for missing classes, then writes
 * it. The colours and cssProperties tables share keys: one holds the value, the other the
 * declaration carrying it. Colour changes and loads raise StyleChanged and saves raise StyleSaved.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using ZenneNexPCommon.Application.Utils;

namespace ZenneNexPCommon.Application.Context.Config
{
	/// <summary>
	/// The interface colours of a scenario, kept in its style sheet (scenario.css) as the colour of
	/// the CssManager classes. Shown in the Preferences property grid.
	/// </summary>
	public class StyleSheetConfiguration
	{
		private const string DefaultStyleSheetResource = ApplicationManager.CommonEmbeddedMediaPath + "scenario.css";
		private const string ColorProperty = "color";
		private const string BackgroundProperty = "background-color";

		// css class -> Color, and css class -> css property holding it
		private Hashtable colours = new Hashtable();
		/// <summary>
		/// Holds the same keys as colours; the constructor is the only place keys are added, so it
		/// fixes the set of classes ever read or written.
		/// </summary>
		private Hashtable cssProperties = new Hashtable();

		// the last style sheet read; saving keeps its other rules
		private string styleSheetText = "";

		public event EventHandler StyleChanged;
		public event EventHandler StyleSaved;
		public event EventHandler StylesheetRelinkNeeded;

		public StyleSheetConfiguration()
		{
			// These colours stand until a load finds a valid declaration for the class.
			addClass(CssManager.Foreground, ColorProperty, Color.Black);
			addClass(CssManager.Background, BackgroundProperty, Color.White);
			addClass(CssManager.MainInterface, BackgroundProperty, SystemColors.Control);
			addClass(CssManager.StripsText, ColorProperty, Color.Black);
			addClass(CssManager.ActionPanel, BackgroundProperty, Color.White);
			addClass(CssManager.ActionHighlightPanel, BackgroundProperty, Color.LightGray);
			addClass(CssManager.CollectorPanel, BackgroundProperty, Color.White);
			addClass(CssManager.CollectorHighlightPanel, BackgroundProperty, Color.LightGray);
			addClass(CssManager.ContentBody, BackgroundProperty, Color.White);
		}

		#region Colours

		[Category("Text"), Description("Colour of names and links.")]
		public Color ForegroundColour
		{
			get { return getColour(CssManager.Foreground); }
			set { setColour(CssManager.Foreground, value); }
		}

		[Category("Text"), Description("Colour of the text on the title strips.")]
		public Color StripsTextColour
		{
			get { return getColour(CssManager.StripsText); }
			set { setColour(CssManager.StripsText, value); }
		}

		[Category("Panels"), Description("Background colour of the map and environment.")]
		public Color BackgroundColour
		{
			get { return getColour(CssManager.Background); }
			set { setColour(CssManager.Background, value); }
		}

		[Category("Panels"), Description("Colour of the main window.")]
		public Color MainInterfaceColour
		{
			get { return getColour(CssManager.MainInterface); }
			set { setColour(CssManager.MainInterface, value); }
		}

		[Category("Panels"), Description("Background colour of the action panel.")]
		public Color ActionPanelColour
		{
			get { return getColour(CssManager.ActionPanel); }
			set { setColour(CssManager.ActionPanel, value); }
		}

		[Category("Panels"), Description("Highlight colour of the action panel.")]
		public Color ActionPanelHighLightColour
		{
			get { return getColour(CssManager.ActionHighlightPanel); }
			set { setColour(CssManager.ActionHighlightPanel, value); }
		}

		[Category("Panels"), Description("Background colour of the collected items panel.")]
		public Color CollectorPanelColour
		{
			get { return getColour(CssManager.CollectorPanel); }
			set { setColour(CssManager.CollectorPanel, value); }
		}

		[Category("Panels"), Description("Highlight colour of the collected items panel.")]
		public Color CollectorPanelHighLightColour
		{
			get { return getColour(CssManager.CollectorHighlightPanel); }
			set { setColour(CssManager.CollectorHighlightPanel, value); }
		}

		[Category("Content"), Description("Background colour of the content pages.")]
		public Color ContentPageBackgroundColour
		{
			get { return getColour(CssManager.ContentBody); }
			set { setColour(CssManager.ContentBody, value); }
		}

		/// <summary>
		/// The foreground hue and saturation at half brightness, for tinting images.
		/// </summary>
		[Browsable(false)]
		public Color NormalisedForegroundColour
		{
			get
			{
				Color fg = ForegroundColour;
				// For example dark red (128, 0, 0) has hue 0 and saturation 1, so it comes out as
				// (255, 0, 0); any grey has saturation 0 and becomes (127, 127, 127), as 127.5 is
				// truncated.
				return fromHsl(fg.GetHue(), fg.GetSaturation(), 0.5f);
			}
		}

		#endregion

		#region Style sheet files

		public void LoadConfigFromDefaultStyleSheet()
		{
			// Unlike LoadConfigFromStyleSheet, nothing here is caught, so a failure to read the
			// resource reaches the caller.
			using (Stream s = typeof(StyleSheetConfiguration).Assembly.GetManifestResourceStream(DefaultStyleSheetResource))
			using (StreamReader reader = new StreamReader(s))
			{
				loadConfig(reader.ReadToEnd());
			}
		}

		public void LoadConfigFromStyleSheet(string cssPath)
		{
			try
			{
				loadConfig(File.ReadAllText(cssPath));
			}
			catch (Exception e)
			{
				ErrorLogger.SharedLogError("Could not read style sheet " + cssPath, e);
			}
		}

		/// <summary>
		/// Writes the last style sheet read with its colour rules set to these colours.
		/// </summary>
		public void SaveConfigToStyleSheet(string cssPath)
		{
			// Edits start from the last text read; if nothing was loaded it is empty and every
			// class is appended as a new rule.
			string css = styleSheetText;
			foreach (string cssClass in colours.Keys)
			{
				string cssProperty = (string)cssProperties[cssClass];
				// Rebuilding from ARGB drops the colour's name, so ToHtml gives #RRGGBB
				// (Color.White becomes #FFFFFF) instead of a name.
				string value = ColorTranslator.ToHtml(Color.FromArgb(getColour(cssClass).ToArgb()));
				// Only the first rule written as .class { ... } is found and edited; later rules
				// for the same class stay untouched.
				Regex rule = new Regex(@"\." + cssClass + @"\s*\{([^}]*)\}");
				Match m = rule.Match(css);
				if (!m.Success)
				{
					css += Environment.NewLine + "." + cssClass + " { " + cssProperty + ": " + value + "; }";
					continue;
				}
				Regex declaration = propertyRegex(cssProperty);
				string body = m.Groups[1].Value;
				// Only the first matching declaration is replaced; if there is none it is
				// appended, so " font-weight: bold; " with background-color becomes " font-weight:
				// bold; background-color: #FFFFFF; ".
				string newBody = declaration.IsMatch(body)
					? declaration.Replace(body, cssProperty + ": " + value, 1)
					: body.TrimEnd() + " " + cssProperty + ": " + value + "; ";
				// Only the text inside the braces is spliced, and the next class's search runs on
				// the edited text, so earlier edits cannot leave its offsets stale.
				css = css.Substring(0, m.Groups[1].Index) + newBody + css.Substring(m.Groups[1].Index + m.Groups[1].Length);
			}
			File.WriteAllText(cssPath, css);
			styleSheetText = css;

			if (null != StyleSaved)
				StyleSaved(this, EventArgs.Empty);
		}

		public void SaveConfigStyleSheetToWorking()
		{
			SaveConfigToStyleSheet(Path.Combine(ApplicationManager.ScenarioDirectory, "scenario.css"));
		}

		#endregion

		public void FireStyleChangedEvent()
		{
			if (null != StyleChanged)
				StyleChanged(this, EventArgs.Empty);
		}

		public void FireStyleRelinkNeededEvent()
		{
			if (null != StylesheetRelinkNeeded)
				StylesheetRelinkNeeded(this, EventArgs.Empty);
		}

		#region Private methods

		private void addClass(string cssClass, string cssProperty, Color colour)
		{
			colours[cssClass] = colour;
			cssProperties[cssClass] = cssProperty;
		}

		private Color getColour(string cssClass)
		{
			return (Color)colours[cssClass];
		}

		private void setColour(string cssClass, Color value)
		{
			colours[cssClass] = value;
			FireStyleChangedEvent();
		}

		private static Regex propertyRegex(string cssProperty)
		{
			// The lookbehind stops a search for color from matching the end of background-color;
			// the value runs up to the next ; or }.
			return new Regex(@"(?<![-\w])" + cssProperty + @"\s*:\s*[^;}]+", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Reads the colour of each known class; classes the sheet lacks keep their colour.
		/// </summary>
		private void loadConfig(string css)
		{
			// Stored before parsing, so a later save keeps this text even when it holds none of
			// the known classes.
			styleSheetText = css;
			foreach (Match m in new Regex(@"\.([\w-]+)\s*\{([^}]*)\}").Matches(css))
			{
				string cssClass = m.Groups[1].Value;
				// Classes not set up in the constructor are skipped; when a class has several
				// rules each overwrites the last, so the last valid one wins.
				if (!colours.ContainsKey(cssClass)) continue;
				Match declaration = propertyRegex((string)cssProperties[cssClass]).Match(m.Groups[2].Value);
				if (!declaration.Success) continue;
				try
				{
					// The value is what follows the first colon, trimmed: "background-color: #FFF"
					// gives "#FFF"; a value FromHtml cannot read is logged and the previous colour
					// kept.
					string value = declaration.Value.Substring(declaration.Value.IndexOf(':') + 1).Trim();
					colours[cssClass] = ColorTranslator.FromHtml(value);
				}
				catch (Exception e)
				{
					ErrorLogger.SharedLogError("Invalid colour in style sheet: " + declaration.Value, e);
				}
			}
			FireStyleChangedEvent();
		}

		/// <summary>
		/// Standard HSL to RGB conversion, with hue in degrees as Color.GetHue gives it and
		/// saturation and lightness from 0 to 1.
		/// </summary>
		private static Color fromHsl(float hue, float saturation, float lightness)
		{
			float c = (1 - Math.Abs(2 * lightness - 1)) * saturation;
			float x = c * (1 - Math.Abs((hue / 60f) % 2 - 1));
			float m = lightness - c / 2;
			float r = 0, g = 0, b = 0;
			if (hue < 60) { r = c; g = x; }
			else if (hue < 120) { r = x; g = c; }
			else if (hue < 180) { g = c; b = x; }
			else if (hue < 240) { g = x; b = c; }
			else if (hue < 300) { r = x; b = c; }
			else { r = c; b = x; }
			return Color.FromArgb((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255));
		}

		#endregion
	}
}
