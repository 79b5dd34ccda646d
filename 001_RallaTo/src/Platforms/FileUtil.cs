/*
 * Wraps file access for the app. It builds paths under the user documents folder with normalized
 * separators, reads and writes whole text or XML files, and creates the parent directories before
 * any write.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace RallaTo.Platforms
{
    public static class FileUtil
    {
		public static string getDocPath(string localPath)
		{
			// The Create option makes the documents folder if it does not exist yet.
			var path      = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
			// Both kinds of slash become the local separator, so "saves/a.xml" resolves on every
			// platform.
			var localPath_ = normalizeSeparator(localPath);
			return Path.Combine(path, localPath_);
		}

        public static string getLibPath(string localPath)
		{
			var path      = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
			var localPath_ = normalizeSeparator(localPath);
			return Path.Combine(path, localPath_);
		}

		public static XDocument readXml(string fullPath)
		{
			using (var stream = getReadStream(fullPath))
				return XDocument.Load(stream);
		}

		public static void writeXml(string fullPath, XDocument doc)
		{
			ensureDirExists(fullPath);
			using (var stream = getWriteStream(fullPath))
				doc.Save(stream);
		}

		public static string readText(string fullPath)
		{
			var stream = getReadStream(fullPath);
			using (var reader = new StreamReader(stream))
				return reader.ReadToEnd();
		}

		public static void writeText(string fullPath, string text)
		{
			var stream = getWriteStream(fullPath);
			using (var writer = new StreamWriter(stream))
				writer.Write(text);
		}

		public static string normalizeSeparator(string path)
		{
			return path
				.Replace('/',  Path.DirectorySeparatorChar)
				.Replace('\\', Path.DirectorySeparatorChar);
		}

		private static FileStream getWriteStream(string fullPath)
		{
			ensureDirExists(fullPath);
			// FileMode.Create truncates an existing file before writing.
			return File.Open(fullPath, FileMode.Create);
		}
		
		public static Stream getReadStream(string fullPath)
		{
			// FileShare.Read lets other readers open the same file at the same time.
			return File.Open(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
		}

		private static void ensureDirExists(string path)
		{
			var dirName = Path.GetDirectoryName(path);
			// CreateDirectory also creates any missing parent folders.
			if (!Directory.Exists(dirName))
				Directory.CreateDirectory(dirName);
		}
    }
}
