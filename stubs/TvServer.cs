// Stand-in for the TV server and its configuration program: loads a plug-in, starts it and raises its events.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SetupTv;
using TvControl;
using TvDatabase;
using TvEngine;
using TvEngine.Events;
using TvLibrary.Implementations;
using TvLibrary.Interfaces;

namespace TvService
{
  public class TvServer : ITvServerEvent, IController
  {
    public event TvServerEventHandler OnTvServerEvent;
    public ITvServerPlugin Plugin { get; private set; }

    public TvServer(string pluginFile)
    {
      GlobalServiceProvider.Instance.Add<ITvServerEvent>(this);
      Type type = Assembly.LoadFrom(pluginFile).GetTypes().First(t => typeof(ITvServerPlugin).IsAssignableFrom(t));
      Plugin = (ITvServerPlugin)Activator.CreateInstance(type);
    }

    /// <summary>
    /// Unlike the real server, which raises events from actual tuning, this builds one from text:
    /// "StartZapChannel:202" gives AnalogChannel 202, named "Analog 202", on card 1. A non-numeric
    /// part such as "radio" gives a RadioChannel.
    /// </summary>
    public void Raise(string tvEvent)
    {
      string[] parts = tvEvent.Split(':');
      int number;
      IChannel channel = new RadioChannel { Name = parts[1] };
      if (int.TryParse(parts[1], out number))
        channel = new AnalogChannel { ChannelNumber = number, Name = "Analog " + number };
      Console.WriteLine("server: {0} on {1}", parts[0], channel.Name);
      TvServerEventArgs args = new TvServerEventArgs { EventType = (TvServerEventType)Enum.Parse(typeof(TvServerEventType), parts[0]), channel = channel, Card = new Card { Id = 1 } };
      if (OnTvServerEvent != null)
        OnTvServerEvent(this, args);
    }

    public static Form ConfigurationWindow(SectionSettings section)
    {
      Form window = new Form { Text = "TV Server Configuration", ClientSize = section.Size };
      window.Controls.Add(section);
      window.Shown += delegate { section.OnSectionActivated(); };
      window.FormClosed += delegate { section.OnSectionDeActivated(); };
      return window;
    }

    static void Main(string[] args)
    {
      if (args[0] == "receiver")
      {
        new Receiver().Start();
        Thread.Sleep(Timeout.Infinite);
      }
      TvServer server = new TvServer(args[0]);
      if (args.Length > 1 && args[1] == "setup")
      {
        Application.Run(ConfigurationWindow(server.Plugin.Setup));
        return;
      }
      Console.WriteLine("server: plug-in {0} {1} by {2}", server.Plugin.Name, server.Plugin.Version, server.Plugin.Author);
      server.Plugin.Start(server);
      foreach (string tvEvent in args.Skip(1))
        server.Raise(tvEvent);
      server.Plugin.Stop();
    }
  }
}
