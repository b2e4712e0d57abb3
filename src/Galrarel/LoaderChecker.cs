namespace Galrarel
{
	/// <summary>
	/// Handed to an image load so the caller can call it off: a cancelled load leaves the image as
	/// it is (e.g. when a newer icon load has started on the same image).
	/// </summary>
	[Version("v4")]
	public class LoaderChecker
	{
		public bool cancel;
	}
}
