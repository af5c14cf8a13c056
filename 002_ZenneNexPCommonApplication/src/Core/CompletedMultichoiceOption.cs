namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// A multichoice option as the player answered it: whether it was checked and the feedback given.
	/// </summary>
	public class CompletedMultichoiceOption
	{
		private string name;
		private bool isChecked;
		private int score;
		private string feedback = "";

		public CompletedMultichoiceOption()
		{
		}

		public CompletedMultichoiceOption(ReportItemMultiOption option)
		{
			name = option.Name;
			score = option.Score;
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public bool Checked
		{
			get { return isChecked; }
			set { isChecked = value; }
		}

		public int Score
		{
			get { return score; }
			set { score = value; }
		}

		public string Feedback
		{
			get { return feedback; }
			set { feedback = value; }
		}
	}
}
