/*
 * Tracks which asset bundles are on local disk and under which manifest hash, persisting the map
 * as a text file named assetlist under LocalPath.path with one name|hash line per bundle. Load
 * rebuilds the map from that file, IsNeedDownload compares a stored hash with the manifest's, and
 * Set records a downloaded bundle's hash, rewrites the list and writes the bundle bytes. An entry
 * counts as present only while both the map entry and the bundle file exist.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
namespace Galrarel
{
	public static class AssetBundleLocalList
	{
		static Dictionary<string, BundleInfo> assets = new Dictionary<string, BundleInfo>();
		private struct BundleInfo
		{
			public string name;
			public string hash;
			public BundleInfo(string name, string hash)
			{
				this.name = name;
				this.hash = hash;
			}
			public BundleInfo(string line)
			{
				// Expects a name|hash line; a line without '|' throws IndexOutOfRangeException at
				// arr[1], which Load catches and logs, as it does for a duplicate name on Add.
				var arr = line.Split('|');
				name = arr[0];
				hash = arr[1];
			}
			public void Save(StringBuilder sb)
			{
				sb.AppendFormat("{0}|{1}\n", name, hash);
			}
		}
		static string m_file;
		/// <summary>
		/// Resolved on first use, so LocalPath.path must be set before then; the result is cached
		/// and later path changes are not seen.
		/// </summary>
		static string file
		{
			get
			{
				if (string.IsNullOrEmpty(m_file))
				{
					m_file = LocalPath.path.CombineUri("assetlist");
				}
				return m_file;
			}
		}
		public static int Count
		{
			get { return assets.Count; }
		}
		public static bool Contains(string name)
		{
			if (!assets.ContainsKey(name))
			{
				return false;
			}

			if (!File.Exists(LocalPath.path.CombineUri(name)))
			{
				return false;
			}

			return true;
		}
		public static bool IsNeedDownload(string name)
		{
			// True when the bundle is missing locally or its stored hash differs from the
			// manifest's, so manifest must already be loaded.
			return !CompareTo(name, AssetBundleManager.manifest.GetAssetBundleHash (name).ToString());
		}
		public static void Set(string name, byte[] bytes)
		{
			Add(name, AssetBundleManager.manifest.GetAssetBundleHash(name).ToString());
			Save();
			Save(name, bytes);
		}
		public static void Add(string name, string hash)
		{
			if (assets.ContainsKey(name))
			{
				BundleInfo info = assets[name];
				info.hash = hash;
				assets[name] = info;
			}
			else
			{
				assets.Add(name, new BundleInfo(name, hash));
			}
		}
		public static string GetHash(string name)
		{
			if (Contains(name))
			{
				return assets[name].hash;
			}
			return string.Empty;
		}
		public static bool CompareTo(string name, string hash)
		{
			if (!Contains(name))
			{
				return false;
			}

			// A stale hash removes the entry, so a later Set adds it back with the new hash.
			if (GetHash(name) != hash)
			{
				assets.Remove(name);
				return false;
			}

			return true;
		}
		public static void Load()
		{
			assets.Clear();
			if (!File.Exists(file))
			{
				return;
			}
			
			// A pending repatch deletes the list and leaves the map empty, so every bundle then
			// needs download.
			if (ReefPrefs.repatch)
			{
				ReefPrefs.repatch = false;
				Reset();
				return;
			}
			
			var s = File.ReadAllText(file);
			var arr = s.Split('\n');
			for (int i = 0, len = arr.Length; i < len; i++)
			{
				try
				{
					if (string.IsNullOrEmpty(arr[i]))
					{
						continue;
					}
					var info = new BundleInfo(arr[i]);
					assets.Add(info.name, info);
				}
				catch (Exception ex)
				{
					Debug.LogError(ex.Message);
				}
			}
		}

		public static void Reset()
		{
			if (File.Exists(file))
				File.Delete(file);
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			var en = assets.GetEnumerator();
			while (en.MoveNext())
			{
				en.Current.Value.Save (sb);
			}
			Debug.Log(sb.ToString ());
			var path = Path.GetDirectoryName(file);
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
			File.WriteAllText(file, sb.ToString());
		}

		public static void Save(string name, byte[] bytes)
		{
			var path = LocalPath.path.CombineUri(name);
			var dir = Path.GetDirectoryName(path);
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllBytes (path, bytes);
		}
	}
}
