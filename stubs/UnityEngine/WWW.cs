// Stand-in for Unity's WWW and WWWForm: the form is really posted with HttpClient, and a failure
// is reported in error, as Unity does. A coroutine that yields it resumes once the answer is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		readonly Task<string> request;
		string errorText;

		public WWW(string url, WWWForm form)
		{
			request = Post(url, form);
		}

		static async Task<string> Post(string url, WWWForm form)
		{
			using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
			{
				string body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				return body;
			}
		}

		internal void WaitDone()
		{
			try { request.Wait(); }
			catch (AggregateException e) { errorText = e.InnerException.Message; }
		}

		public string error { get { WaitDone(); return errorText; } }

		public string text { get { WaitDone(); return errorText == null ? request.Result : string.Empty; } }
	}
}
