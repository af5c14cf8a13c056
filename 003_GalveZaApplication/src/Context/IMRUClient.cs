using System;

namespace GalveZa.Application.Context
{
	/// <summary>
	/// Summary description for IMRUClient.
	/// </summary>
	public interface IMRUClient
	{
		/// <summary>
		/// Implemented by whatever opens a file picked from the recent-file list.
		/// </summary>
		void OpenMRUFile(String fileName);
	}
}
