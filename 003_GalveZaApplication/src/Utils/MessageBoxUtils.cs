using System.Windows.Forms;
using ZenneNexPCommon.Application.Context;

namespace GalveZa.Application.Utils
{
	/// <summary>
	/// Gives every message box the same owner window and a caption looked up in the application's
	/// language strings.
	/// </summary>
	public class MessageBoxUtils
	{
		private IWin32Window parent;
		private ApplicationManager appManager;
	
		/// <summary>
		/// appMan is used on every Show call to fetch the caption.
		/// </summary>
		public MessageBoxUtils(IWin32Window parentWindow, ApplicationManager appMan)
		{
			appManager = appMan;
			parent = parentWindow;
		}
		
		/// <summary>
		/// Show an error message box with an OK button and common, custom warning icon and caption.
		/// </summary>
		/// <param name="message">The error message to display.</param>
		/// <returns>The user's selection as a DialogResult value.</returns>
		public DialogResult ShowErrorBox(string message)
		{
			// The caption comes from the key "ErrorTitle", and the Hand icon is the standard error
			// icon.
			return MessageBox.Show(parent, message, appManager.GetLangString("ErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		/// <summary>
		/// Show an information message box with an OK button and common, custom information icon and caption.
		/// </summary>
		/// <param name="message">The information message to display.</param>
		/// <returns>The user's selection as a DialogResult value.</returns>
		public DialogResult ShowInformationBox(string message)
		{
			return MessageBox.Show(parent, message, appManager.GetLangString("InformationTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		/// <summary>
		/// Show an information message box with an Yes/No buttons and common, custom information icon and caption.
		/// </summary>
		/// <param name="message">The information message to display.</param>
		/// <returns>The user's selection as a DialogResult value.</returns>
		public DialogResult ShowYesNoQuestionBox(string message)
		{
			// Both question boxes share the "QuestionTitle" caption and differ only in their
			// buttons.
			return MessageBox.Show(parent, message, appManager.GetLangString("QuestionTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
		/// <summary>
		/// Show an information message box with an OK/Cancel buttons and common, custom information icon and caption.
		/// </summary>
		/// <param name="message">The information message to display.</param>
		/// <returns>The user's selection as a DialogResult value.</returns>
		public DialogResult ShowOkCancelQuestionBox(string message)
		{
			return MessageBox.Show(parent, message, appManager.GetLangString("QuestionTitle"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
		}
	}
}
