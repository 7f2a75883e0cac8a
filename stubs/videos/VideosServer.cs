// Replacement for the videos.example server: serves the files of a folder by the last segment of
// the request path, to proxy-form requests, on 127.0.0.1 and the port given.
// Usage: videos FOLDER PORT
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class VideosServer
{
	static void Main(string[] args)
	{
		TcpListener listener = Start(args[0], int.Parse(args[1]));
		Console.WriteLine("Serving " + args[0] + " on " + listener.LocalEndpoint);
		Thread.Sleep(Timeout.Infinite);
	}

	public static TcpListener Start(string folder, int port)
	{
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client = await listener.AcceptTcpClientAsync();
				_ = Task.Run(() => Answer(client, folder));
			}
		});
		return listener;
	}

	// One GET a connection, e.g. "GET http://videos.example/01.mp4 HTTP/1.1"; a missing file is 404.
	static void Answer(TcpClient client, string folder)
	{
		using (client)
		{
			NetworkStream stream = client.GetStream();
			var reader = new StreamReader(stream, Encoding.ASCII);
			string target = reader.ReadLine().Split(' ')[1].Split('?')[0];
			while (reader.ReadLine() is string header && header != "") { }
			string file = Path.Combine(folder, target.Substring(target.LastIndexOf('/') + 1));
			bool found = File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : new byte[0];
			string status = found ? "200 OK" : "404 Not Found";
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write(body);
		}
	}
}
