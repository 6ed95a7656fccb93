// Stand-in for the Facebook SDK's result interfaces and the result the stand-in answers with (cancelled, an error or an app link's URL, never data).
using System.Collections.Generic;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IGraphResult : IResult { }

	public interface IShareResult : IResult { }

	public interface IAppRequestResult : IResult { }

	public interface IAppLinkResult : IResult
	{
		string Url { get; }
	}

	internal class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult, IAppLinkResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public IDictionary<string, object> ResultDictionary { get { return null; } }
		public string RawResult { get { return null; } }
		public string Url { get; set; }
	}
}
