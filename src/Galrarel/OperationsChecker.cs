/*
 * Groups several operations into one: isDone is true only when every added operation is done, and
 * is true at once when none were added. Update reports whether it is still waiting. Adding another
 * checker copies that checker's current operations rather than linking to it.
 */
using System.Collections.Generic;

namespace Galrarel
{
  public class OperationsChecker : AssetBundleOperation
  {
    private List<AssetBundleOperation> loaders = new List<AssetBundleOperation>();

    public OperationsChecker() : base(string.Empty)
    {
      loaders = new List<AssetBundleOperation>();
    }

    public OperationsChecker(AssetBundleOperation loader) : base(string.Empty)
    {
      Add(loader);
    }

    public override bool isDone
    {
      get
      {
        foreach (var loader in loaders)
        {
          if (!loader.isDone) return false;
        }
        return true;
      }
    }

    ~OperationsChecker()
    {
      loaders.Clear();
      loaders = null;
    }

    public void Add(AssetBundleOperation loader)
    {
      loaders.Add(loader);
    }

    public void Add(OperationsChecker that)
    {
      loaders.AddRange(that.loaders);
    }

		public override bool Update()
		{
			return !isDone;
		}
	}
}
