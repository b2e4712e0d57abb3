using Galrarel.Network;

namespace Galrarel
{
    /// <summary>
    /// A request whose reply is parsed into T. response is created up front and never null, so
    /// callers may read it after an error (its error field then holds the code).
    /// </summary>
    public class LoaderRequest<T> : Request where T : Response, new()
    {
        public T response { get; private set; }

        public LoaderRequest(string ver, string target) : base(ver, target)
        {
            response = new T();
        }

        internal override Response baseResponse { get { return response; } }
    }
}
