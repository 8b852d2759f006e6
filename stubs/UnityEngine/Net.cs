// Stands in for Unity's WWW and WWWForm (real HTTP GET and form POST in the background) and for AndroidJavaClass and
// AndroidJavaObject, whose UnityPlayer.currentActivity is the phone stand-in (Android.UnityPlayerActivity, stubs/Android).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static readonly List<Task> running = new List<Task>();
		volatile bool done;
		byte[] m_bytes = new byte[0];
		string m_error;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			Task t = Task.Run(() => Fetch(url, form));
			lock (running) running.Add(t);
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				using (HttpResponseMessage res = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields)))
				{
					m_bytes = await res.Content.ReadAsByteArrayAsync();
					if (!res.IsSuccessStatusCode) m_error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e) { m_error = e.Message; }
			done = true;
		}

		// Each frame waits for the requests already sent, so to the game the network answers within a frame.
		internal static void Settle()
		{
			Task[] ts;
			lock (running) { ts = running.ToArray(); running.Clear(); }
			Task.WaitAll(ts, TimeSpan.FromSeconds(35));
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? m_error : null; } }
		public byte[] bytes { get { return done ? m_bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }
	}

	public class AndroidJavaObject
	{
		internal static object activity;
		internal object target;

		public T GetStatic<T>(string fieldName)
		{
			if (activity == null) activity = Activator.CreateInstance(Type.GetType("Android.UnityPlayerActivity, Android", true));
			return (T)(object)new AndroidJavaObject { target = activity };
		}
		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
		object Invoke(string methodName, object[] args)
		{
			MethodInfo m = target.GetType().GetMethods().First(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>
		/// className is ignored, unlike Unity, which binds the object to that Java class.
		/// </summary>
		public AndroidJavaClass(string className) { }
	}
}
