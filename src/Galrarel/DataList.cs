using System.Collections;
using System.Collections.Generic;

namespace Galrarel
{
	/// <summary>
	/// A data table whose rows may share a key: every row of the file is kept, in file order.
	/// Subclasses group the rows in Init.
	/// </summary>
	public class DataList<K, V> : IDataBox where V : IBaseData<K>, new()
	{
		private List<V> rows = new List<V>();

		public DataList(string fileName)
		{
			this.fileName = fileName;
		}

		/// <summary>
		/// The table's file under DBPath, e.g. "world_info.txt".
		/// </summary>
		public string fileName { get; private set; }

		/// <summary>
		/// Reads the table through the helper and replaces the rows; each row parses its own
		/// columns, so a row that fails to parse stops the load with the row's exception.
		/// </summary>
		public IEnumerator Load(DBHelper helper)
		{
			Clear();
			IEnumerator read = helper.Read(fileName, AddRow);
			while (read.MoveNext())
			{
				yield return read.Current;
			}
		}

		public virtual void Init()
		{
		}

		/// <summary>
		/// A copy of the rows in file order.
		/// </summary>
		public List<V> GetAllItems()
		{
			return new List<V>(rows);
		}

		protected virtual void Clear()
		{
			rows.Clear();
		}

		protected virtual void Add(V row)
		{
			rows.Add(row);
		}

		private void AddRow(string[] columns)
		{
			V row = new V();
			row.items = columns;
			Add(row);
		}
	}
}
