/*
 * Finds the folder holding the running assembly by unescaping the path of its code base URI, and
 * derives an Assets subfolder from it.
 */
using System;
using System.IO;
using System.Reflection;

namespace PellaZo.Valheim.Common
{
	internal static class ModUtils
	{
		internal static string AssemblyDirectory
		{
			get
			{
				UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
				return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
			}
		}

		internal static string AssetsDirectory => Path.Combine(AssemblyDirectory, "Assets");
	}
}
