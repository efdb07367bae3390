// Stand-in for the DirecTV receiver: takes the power and tune commands on 127.0.0.1:8080 and keeps the box's state.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;

namespace TvService
{
  public class Receiver
  {
    readonly HttpListener _listener = new HttpListener();
    public readonly List<string> Commands = new List<string>();
    public bool Power { get; private set; }
    public string Channel { get; private set; }

    public void Start()
    {
      _listener.Prefixes.Add("http://127.0.0.1:8080/");
      _listener.Start();
      new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
      _listener.Close();
    }

    void Serve()
    {
      while (true)
      {
        HttpListenerContext context;
        try
        {
          context = _listener.GetContext();
        }
        catch (Exception)
        {
          return;
        }
        string command = context.Request.Url.PathAndQuery.TrimStart('/');
        string answer = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString);
        Console.WriteLine("receiver: {0} -> {1}", command, answer ?? "refused");
        if (answer != null)
          Commands.Add(command);
        context.Response.StatusCode = answer == null ? 400 : 200;
        context.Response.ContentType = "application/json";
        byte[] body = Encoding.UTF8.GetBytes(answer ?? "{\"status\":\"unknown command\"}");
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
      }
    }

    string Answer(string path, NameValueCollection query)
    {
      int major, minor;
      // Only the poweron and poweroff keys and a numeric tune get an answer here, and every other
      // request gets 400, whereas a real SHEF receiver also takes many other remote keys and
      // commands.
      if (path == "/remote/processKey" && (query["key"] == "poweron" || query["key"] == "poweroff"))
      {
        Power = query["key"] == "poweron";
        return "{\"power\":\"" + (Power ? "on" : "off") + "\"}";
      }
      if (path == "/tv/tune" && int.TryParse(query["major"], out major) && int.TryParse(query["minor"], out minor))
      {
        Channel = major + "-" + minor;
        return "{\"major\":" + major + ",\"minor\":" + minor + "}";
      }
      return null;
    }
  }
}
