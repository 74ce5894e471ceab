// Stands in for the maker's XML editor kit, which can't be had: the XML editing and the ribbon's
// commands are not rebuilt.
namespace B3.XmlMdiEditorKit
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using B3.AppKit;
	using B3.RibbonKit;
	using Microsoft.Win32;

	public class XmlMdiEditor : Editor
	{
	}

	public class ContributorRibbon : Ribbon
	{
	}

	public static class CommonViewModel
	{
		public static List<string> RecentFiles { get; private set; } = new List<string>();

		/// <summary>
		/// Refills RecentFiles with the values of Software\RegistryRoot\RecentFiles, in the order of
		/// their names.
		/// </summary>
		public static void UpdateRecentFiles()
		{
			RecentFiles = new List<string>();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + Application.Shared.RegistryRoot + @"\RecentFiles"))
			{
				if (key == null) return;
				foreach (string name in key.GetValueNames().OrderBy(name => name, StringComparer.Ordinal))
					RecentFiles.Add((string)key.GetValue(name));
			}
		}
	}
}
