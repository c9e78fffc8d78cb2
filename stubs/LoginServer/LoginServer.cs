// Stand-in for the login server: a small HTTP server on this machine, at the address of the one
// setting LOGIN_SERVER (http://localhost:8087/ by default), the same that pubvar's URLs use.
// The date service answers the current time; every login and every certificate is refused with
// -1; the online status that the game posts is recorded and printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class LoginServer : IDisposable {
  readonly HttpListener listener = new HttpListener();
  public readonly List<string> statuses = new List<string>();

  public LoginServer(string prefix) {
    listener.Prefixes.Add(prefix);
    listener.Start();
    Task.Run(Serve);
  }

  void Serve() {
    while (listener.IsListening) {
      HttpListenerContext context;
      try {
        context = listener.GetContext();
      } catch (HttpListenerException) {
        return;
      } catch (ObjectDisposedException) {
        return;
      }
      string body = new StreamReader(context.Request.InputStream).ReadToEnd();
      string answer = null;
      switch (context.Request.Url.AbsolutePath.Trim('/')) {
        case "date":
          answer = DateTime.Now.ToString("yyyyMMdd HHmmss");
          break;
        case "login":
        case "cert":
          answer = "-1";
          break;
        case "online":
          lock (statuses)
            statuses.Add(body);
          Console.Error.WriteLine("login server: status " + body);
          answer = "1";
          break;
      }
      context.Response.StatusCode = answer == null ? 404 : 200;
      byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
      context.Response.OutputStream.Write(bytes, 0, bytes.Length);
      context.Response.Close();
    }
  }

  public void Dispose() => listener.Close();

  public static void Main() {
    string prefix = Environment.GetEnvironmentVariable("LOGIN_SERVER") ?? "http://localhost:8087/";
    using (new LoginServer(prefix)) {
      Console.Error.WriteLine("login server: " + prefix);
      Thread.Sleep(Timeout.Infinite);
    }
  }
}
