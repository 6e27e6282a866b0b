// Stand-in for the Facebook SDK's results: the answer to a login, a graph call or an app request.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    internal class FacebookResult : ILoginResult, IGraphResult, IAppRequestResult
    {
        public FacebookResult(IDictionary<string, object> result)
        {
            ResultDictionary = result;
            RawResult = JsonSerializer.Serialize(result);
            Cancelled = result.ContainsKey("cancelled");
        }

        /// <summary>
        /// Always null here; the SDK fills it when a call fails.
        /// </summary>
        public string Error { get { return null; } }
        public bool Cancelled { get; }
        public string RawResult { get; }
        public IDictionary<string, object> ResultDictionary { get; }
    }
}
