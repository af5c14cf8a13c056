namespace ZenneNexPCommon.Application.Core
{
	/// <summary>
	/// The scenario's library; it holds nothing yet.
	/// </summary>
	public class Library
	{
	}
}
