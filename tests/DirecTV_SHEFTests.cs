using System;
using System.IO;
using TvDatabase;
using TvService;
using Xunit;

public class DirecTV_SHEFTests : IDisposable
{
  const string PowerOn = "remote/processKey?key=poweron";
  readonly Receiver _receiver = new Receiver();
  readonly TvServer _server = new TvServer(typeof(TvEngine.DirecTV_SHEF).Assembly.Location);

  public DirecTV_SHEFTests()
  {
    Store("127.0.0.1");
    _receiver.Start();
  }

  public void Dispose()
  {
    _server.Plugin.Stop();
    _receiver.Stop();
  }

  static void Store(string address)
  {
    Setting setting = new TvBusinessLayer().GetSetting("DirecTV_SHEF_ReceiverAddress");
    setting.Value = address;
    setting.Persist();
  }

  [Fact]
  public void StartReadsTheStoredAddressAndStopUnsubscribes()
  {
    Store("");
    _server.Plugin.Start(_server);
    _server.Raise("StartTimeShifting:202");
    _server.Plugin.Stop();
    Store("127.0.0.1");
    _server.Plugin.Start(_server);
    _server.Raise("StartTimeShifting:202");
    _server.Plugin.Stop();
    _server.Raise("StartTimeShifting:202");
    Assert.Equal(new[] { PowerOn }, _receiver.Commands);
  }

  [Fact]
  public void ChannelChangePowersOnAndTunes()
  {
    _server.Plugin.Start(_server);
    _server.Raise("StartZapChannel:202");
    Assert.Equal(new[] { PowerOn, "tv/tune?major=202&minor=65535" }, _receiver.Commands);
  }

  [Fact]
  public void TimeShiftingPowersOnAndOffOnlyForAnalogChannels()
  {
    _server.Plugin.Start(_server);
    foreach (string tvEvent in new[] { "StartTimeShifting:7", "EndTimeShifting:7", "StartZapChannel:radio", "StartTimeShifting:radio", "EndTimeShifting:radio" })
      _server.Raise(tvEvent);
    Assert.Equal(new[] { PowerOn, "remote/processKey?key=poweroff" }, _receiver.Commands);
  }

  [Fact]
  public void UnreachableReceiverIsLoggedAndNotThrown()
  {
    _receiver.Stop();
    StringWriter log = new StringWriter();
    TextWriter console = Console.Out;
    Console.SetOut(log);
    _server.Plugin.Start(_server);
    _server.Raise("StartZapChannel:202");
    Console.SetOut(console);
    Assert.Contains("[Error] DirecTV SHEF - DirecTV_SHEF_OnTvServerEvent()", log.ToString());
  }
}
