using System.Collections.Generic;

namespace Galrarel
{
	/// <summary>
	/// A data table keyed by each row's no. When two rows share a key, the first one is the one
	/// GetItem finds; GetAllItems still lists both.
	/// </summary>
	public class DataBox<K, V> : DataList<K, V> where V : IBaseData<K>, new()
	{
		protected Dictionary<K, V> datas = new Dictionary<K, V>();

		public DataBox(string fileName) : base(fileName)
		{
		}

		/// <summary>
		/// The row keyed by key, or null when there is none (also before the sheet is loaded).
		/// </summary>
		public V GetItem(K key)
		{
			V row;
			if (key == null) return default(V);
			datas.TryGetValue(key, out row);
			return row;
		}

		protected override void Clear()
		{
			base.Clear();
			datas.Clear();
		}

		protected override void Add(V row)
		{
			base.Add(row);
			if (!datas.ContainsKey(row.no))
			{
				datas.Add(row.no, row);
			}
		}
	}
}
