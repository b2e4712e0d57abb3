using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

namespace Galrarel
{
	/// <summary>
	/// Reads the data tables under DBPath for the sheets. A table is plain text: the first line
	/// names the columns, then one row a line with its columns separated by tabs, in the order the
	/// row class parses them. Blank lines are skipped.
	/// </summary>
	public class DBHelper
	{
		public const char separator = '\t';

		// The tables' key is not in the tree: DbReader's cipher stand-in hands the text on as it
		// is, whatever the key.
		private string password = string.Empty;

		public string error { get; private set; }
		public bool isError { get { return !string.IsNullOrEmpty(error); } }

		/// <summary>
		/// Makes sure the table folder exists; DBPath.path must be set first.
		/// </summary>
		public IEnumerator Initialize()
		{
			error = null;
			if (string.IsNullOrEmpty(DBPath.path))
			{
				error = "db path is not set";
				Debug.LogError(error);
				yield break;
			}
			if (!Directory.Exists(DBPath.path))
			{
				Directory.CreateDirectory(DBPath.path);
			}
		}

		/// <summary>
		/// Hands each row of the table to onRow as its columns. A table missing from DBPath is first
		/// downloaded from the patch server's DB folder. A table that cannot be read logs the error
		/// and hands on no rows.
		/// </summary>
		public IEnumerator Read(string fileName, Action<string[]> onRow)
		{
			if (!File.Exists(DBPath.path.CombineUri(fileName)) && !string.IsNullOrEmpty(PatchServer.uri))
			{
				FileSaver saver = new FileSaver();
				yield return saver.Save(PatchServer.uri.CombineUri("DB"), Path.GetFileNameWithoutExtension(fileName));
			}

			DbReader reader = new DbReader(DBPath.path, fileName);
			yield return reader;
			if (reader.isError)
			{
				error = reader.error;
				Debug.LogError(error);
				yield break;
			}

			string[] lines = reader.GetString(Encoding.UTF8, password).Split('\n');
			for (int i = 1; i < lines.Length; i++)
			{
				string line = lines[i].TrimEnd('\r');
				if (line.Length == 0) continue;
				onRow(line.Split(separator));
			}
		}
	}
}
