// Stand-in for Unity's WWW and WWWForm over .NET's HttpClient: the form is posted url-encoded, the
// answer arrives asynchronously, and a coroutine can wait on it with `yield return www`.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable {
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		volatile string body = "";

		public WWW(string url, WWWForm form) { Post(url, form); }

		// Done when the answer or an error arrives; on an error the text stays empty.
		public bool isDone { get { return done; } }

		public string text { get { return body; } }

		public override bool keepWaiting { get { return !done; } }

		async void Post(string url, WWWForm form) {
			try {
				using (var answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields), cancel.Token).ConfigureAwait(false))
					body = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
			} catch (Exception) { }
			done = true;
		}

		// Aborts a request still running.
		public void Dispose() { cancel.Cancel(); }
	}
}
