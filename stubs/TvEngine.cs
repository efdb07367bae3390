// Stand-in for the TV server's plug-in and event interfaces.
using System;
using SetupTv;
using TvDatabase;
using TvLibrary.Implementations;

namespace TvControl
{
  public interface IController
  {
  }
}

namespace TvEngine
{
  public interface ITvServerPlugin
  {
    string Name { get; }
    string Version { get; }
    string Author { get; }
    bool MasterOnly { get; }
    void Start(TvControl.IController controller);
    void Stop();
    SectionSettings Setup { get; }
  }
}

namespace TvEngine.Events
{
  public delegate void TvServerEventHandler(object sender, EventArgs eventArgs);

  public interface ITvServerEvent
  {
    event TvServerEventHandler OnTvServerEvent;
  }

  /// <summary>
  /// Only three event types exist here, while the TV server's own enum also has others, such as
  /// recording events.
  /// </summary>
  public enum TvServerEventType
  {
    StartZapChannel,
    StartTimeShifting,
    EndTimeShifting
  }

  public class TvServerEventArgs : EventArgs
  {
    public TvServerEventType EventType { get; set; }
    public IChannel channel { get; set; }
    public Card Card { get; set; }
  }
}
