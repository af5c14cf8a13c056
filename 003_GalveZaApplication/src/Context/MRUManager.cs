using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GalveZa.Application.Context
{
	/// <summary>
	/// Keeps the most recently used scenario files under the current user's registry key and
	/// lists them in the "Recent Files" menu. Picking one hands its path to the owner.
	/// </summary>
	public class MRUManager
	{
		private const int MaxNumberOfFiles = 10;
		private const string RegSubKey = "MRU";
		private const string RegEntryName = "file";

		private IMRUClient ownerForm;
		private MenuItem menuItemMRU;
		private string registryPath;

		/// <summary>
		/// Most recent first.
		/// </summary>
		private ArrayList mruList = new ArrayList();

		public MRUManager()
		{
		}

		/// <summary>
		/// Reads the saved list from HKCU\regKey\MRU and fills the menu.
		/// </summary>
		public void Initialize(IMRUClient owner, MenuItem mruItem, string regKey)
		{
			ownerForm = owner;
			menuItemMRU = mruItem;
			registryPath = regKey + "\\" + RegSubKey;

			loadMRU();
			buildMenu();
		}

		/// <summary>
		/// Puts the file at the top of the list; a file already listed moves up.
		/// </summary>
		public void Add(string file)
		{
			removeFromList(file);
			mruList.Insert(0, file);
			while (mruList.Count > MaxNumberOfFiles)
				mruList.RemoveAt(mruList.Count - 1);

			saveMRU();
			buildMenu();
		}

		public void Remove(string file)
		{
			removeFromList(file);

			saveMRU();
			buildMenu();
		}

		private void removeFromList(string file)
		{
			for (int i = mruList.Count - 1; i >= 0; i--)
			{
				if (string.Compare((string)mruList[i], file, true) == 0)
					mruList.RemoveAt(i);
			}
		}

		private void buildMenu()
		{
			menuItemMRU.MenuItems.Clear();
			for (int i = 0; i < mruList.Count; i++)
			{
				MenuItem item = new MenuItem(string.Format("&{0} {1}", i + 1, mruList[i]), new EventHandler(mruItem_Click));
				menuItemMRU.MenuItems.Add(item);
			}
			// With nothing listed the submenu would open empty.
			menuItemMRU.Enabled = (mruList.Count > 0);
		}

		private void mruItem_Click(object sender, EventArgs e)
		{
			string file = (string)mruList[((MenuItem)sender).Index];
			ownerForm.OpenMRUFile(file);
		}

		private void loadMRU()
		{
			mruList.Clear();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath))
			{
				if (key == null) return;

				for (int i = 0; i < MaxNumberOfFiles; i++)
				{
					string file = key.GetValue(RegEntryName + i) as string;
					if (file == null) break;
					mruList.Add(file);
				}
			}
		}

		private void saveMRU()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath))
			{
				for (int i = 0; i < MaxNumberOfFiles; i++)
				{
					if (i < mruList.Count)
						key.SetValue(RegEntryName + i, mruList[i]);
					else
						key.DeleteValue(RegEntryName + i, false);
				}
			}
		}
	}
}
