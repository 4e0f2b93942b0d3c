// Stand-in for the game's stats server (outside code, not rebuilt): a plain HTTP server on loopback over
// .NET's HttpListener. Each call (`newUser`, `userID`, `infoClick`, `timeInfo`) is written to the log with its
// parameters; `newUser` is answered with a new id, the others with "ok".
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public class StatsServer {
	readonly HttpListener listener = new HttpListener();
	public readonly string url;

	// Listens on a free loopback port; a background thread answers the calls one by one.
	public StatsServer() {
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() => { while (true) Answer(listener.GetContext()); }) { IsBackground = true }.Start();
	}

	void Answer(HttpListenerContext context) {
		string call = context.Request.Url.AbsolutePath.Trim('/');
		string answer = call == "newUser" ? Guid.NewGuid().ToString("N") : "ok";
		Debug.Log("Stats server: " + call + " " + context.Request.Url.Query.TrimStart('?') + (call == "newUser" ? " -> " + answer : ""));
		byte[] body = Encoding.UTF8.GetBytes(answer);
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
