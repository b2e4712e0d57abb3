/*
 * Base for bundle and asset operations that are polled through Update and can also be yielded on,
 * because keepWaiting mirrors isDone. An operation has failed when error is non-empty.
 */
using UnityEngine;

namespace Galrarel
{
	public abstract class AssetBundleOperation : CustomYieldInstruction
	{
		private string m_bundleName;
		public string bundleName
		{
			get { return m_bundleName; }
			private set { m_bundleName = value; }
		}
		private bool m_isDone;
		public virtual bool isDone
		{
			get { return m_isDone; }
			protected set { m_isDone = value; }
		}
    public override bool keepWaiting { get => !isDone; }
		private string m_error;
		public string error
		{
			get { return m_error; }
			protected set { m_error = value; }
		}
		public bool isError
		{
			get { return !string.IsNullOrEmpty(error); }
		}

		/// <summary>
		/// Subclasses return true while more polling is needed and false once finished or failed.
		/// </summary>
		public abstract bool Update();
		protected AssetBundleOperation(string bundleName)
		{
			this.bundleName = bundleName;
		}
  }
}
