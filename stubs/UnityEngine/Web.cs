// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP request (GET, or POST of the form
// as multipart form data); bytes is empty when the request fails. The host's frames run faster
// than real time, so the request is made at once and the WWW is done when it is created.
using System.Net.Http;

namespace UnityEngine {

public class WWW {
	static readonly HttpClient http = new() { Timeout = TimeSpan.FromSeconds(10) };

	public WWW(string url) => bytes = Send(() => http.GetAsync(url));
	public WWW(string url, WWWForm form) => bytes = Send(() => http.PostAsync(url, form.content));

	public bool isDone => true;
	public byte[] bytes { get; }

	static byte[] Send(Func<Task<HttpResponseMessage>> send) {
		try {
			HttpResponseMessage r = send().Result;
			return r.IsSuccessStatusCode ? r.Content.ReadAsByteArrayAsync().Result : new byte[0];
		} catch (Exception) {
			return new byte[0];
		}
	}
}

public class WWWForm {
	internal readonly MultipartFormDataContent content = new();
	public void AddBinaryData(string fieldName, byte[] contents) => content.Add(new ByteArrayContent(contents), fieldName, fieldName + ".xml");
}
}
