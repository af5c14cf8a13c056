/*
 * Declares a progress-reporting contract: set a range, report steps or text, poll aborting,
 * finish.
 */
namespace GalveZa.Application.Core
{
	public interface IProgressCallback
	{
		void Begin (int minimum, int maximum);
		void Begin();
		void SetRange (int minimum, int maximum);
		void SetText (string text);
		void StepTo (int val);
		void Increment (int val);
		bool IsAborting { get; }
		void End ();
	}
}
