using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SetupTv.Sections;
using TvDatabase;
using TvService;
using Xunit;

public class DirecTV_SHEFTests : IDisposable
{
  /// <summary>
  /// Receiver.Commands keeps the path and query without the leading slash, so this is how an
  /// accepted power-on request appears there.
  /// </summary>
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
    // A zap is expected to power on first and then tune major 202 with minor 65535.
    Assert.Equal(new[] { PowerOn, "tv/tune?major=202&minor=65535" }, _receiver.Commands);
  }

  [Fact]
  public void TimeShiftingPowersOnAndOffOnlyForAnalogChannels()
  {
    _server.Plugin.Start(_server);
    // Channel 7 parses as a number, so it arrives as an analog channel, while "radio" arrives as a
    // RadioChannel and none of its three events may send anything.
    foreach (string tvEvent in new[] { "StartTimeShifting:7", "EndTimeShifting:7", "StartZapChannel:radio", "StartTimeShifting:radio", "EndTimeShifting:radio" })
      _server.Raise(tvEvent);
    Assert.Equal(new[] { PowerOn, "remote/processKey?key=poweroff" }, _receiver.Commands);
  }

  [Fact]
  public void UnreachableReceiverIsLoggedAndNotThrown()
  {
    // With the listener closed the request fails, and the plug-in must log the error to the
    // redirected console instead of letting it escape Raise.
    _receiver.Stop();
    StringWriter log = new StringWriter();
    TextWriter console = Console.Out;
    Console.SetOut(log);
    _server.Plugin.Start(_server);
    _server.Raise("StartZapChannel:202");
    Console.SetOut(console);
    Assert.Contains("[Error] DirecTV SHEF - DirecTV_SHEF_OnTvServerEvent()", log.ToString());
  }

  [Fact]
  public void PageShowsTheStoredAddressAndStoresTheTypedOneForTheNextStart()
  {
    Store("localhost");
    DirecTV_SHEFSetup page = (DirecTV_SHEFSetup)_server.Plugin.Setup;
    Form window = TvServer.ConfigurationWindow(page);
    window.Show();
    Application.DoEvents();
    Assert.Equal("localhost", page.ReceiverAddress);
    page.ReceiverAddress = "127.0.0.1";
    window.Close();
    // A separate TvService.exe run under mono reads the settings file that the page saved on
    // close, so its power-on must reach this test's receiver.
    Process server = Process.Start(new ProcessStartInfo("mono", "TvService.exe DirecTV_SHEF.dll StartTimeShifting:202") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
    server.WaitForExit();
    Assert.Equal(new[] { PowerOn }, _receiver.Commands);
  }

  [Fact]
  public void TestButtonReportsWhetherTheReceiverAnswers()
  {
    DirecTV_SHEFSetup page = (DirecTV_SHEFSetup)_server.Plugin.Setup;
    Form window = TvServer.ConfigurationWindow(page);
    window.Show();
    Application.DoEvents();
    Assert.Equal("DirecTV receiver communication ok", ClickTest(window));
    // A blank address must be refused before any request is sent, so the receiver still holds only
    // the power-on from the first click.
    page.ReceiverAddress = " ";
    Assert.Equal("Missing address", ClickTest(window));
    Assert.Equal(new[] { PowerOn }, _receiver.Commands);
    _receiver.Stop();
    page.ReceiverAddress = "127.0.0.1";
    Assert.Equal("DirecTV receiver communication failed", ClickTest(window));
    window.Close();
  }

  /// <summary>
  /// PerformClick does not return while the handler's modal box is open. The timer ticks inside
  /// that box's message loop, takes the first open form other than window, records its caption and
  /// closes it, which lets the click return. If no other form ever opens, the caption stays null.
  /// </summary>
  static string ClickTest(Form window)
  {
    string caption = null;
    Timer timer = new Timer { Interval = 100 };
    timer.Tick += delegate
    {
      Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window);
      if (box != null)
      {
        caption = box.Text;
        box.Close();
      }
    };
    timer.Start();
    ((Button)window.Controls.Find("buttonTest", true)[0]).PerformClick();
    timer.Dispose();
    return caption;
  }
}
