// Stand-in for the TV server's library: channels, its service provider and its log, written to the console.
using System;
using System.Collections.Generic;

namespace TvLibrary.Implementations
{
  public enum VideoInputType
  {
    Tuner
  }

  public interface IChannel
  {
    string Name { get; }
  }

  public class AnalogChannel : IChannel
  {
    public string Name { get; set; }
    public int ChannelNumber { get; set; }
    public VideoInputType VideoSource { get; set; }
  }

  public class RadioChannel : IChannel
  {
    public string Name { get; set; }
  }
}

namespace TvLibrary.Interfaces
{
  public class GlobalServiceProvider
  {
    public static readonly GlobalServiceProvider Instance = new GlobalServiceProvider();
    readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

    public void Add<T>(T service)
    {
      _services[typeof(T)] = service;
    }

    public T Get<T>()
    {
      return (T)_services[typeof(T)];
    }

    public bool IsRegistered<T>()
    {
      return _services.ContainsKey(typeof(T));
    }
  }
}

namespace TvLibrary.Log
{
  public static class Log
  {
    public static void Info(string format, params object[] args)
    {
      Write("Info", format, args);
    }

    public static void Debug(string format, params object[] args)
    {
      Write("Debug", format, args);
    }

    public static void Error(string format, params object[] args)
    {
      Write("Error", format, args);
    }

    /// <summary>
    /// Lines go to the console instead of the TV server's log files, which lets the tests catch
    /// errors by redirecting Console.Out.
    /// </summary>
    static void Write(string level, string format, object[] args)
    {
      Console.WriteLine("{0:HH:mm:ss} [{1}] {2}", DateTime.Now, level, string.Format(format, args));
    }
  }
}
