/*
 * TV Server plugin that drives a DirecTV receiver over its SHEF HTTP interface as the server works
 * with analog channels. Start loads the receiver address from the settings database into a static
 * field and subscribes to server events, and Stop unsubscribes. Each channel zap, timeshift start
 * or timeshift end on an analog channel becomes one or two HTTP GET requests to port 8080 of that
 * address. The setup page shares the same static address and calls LoadSettings and SaveSettings
 * around its own edits.
 */
using System;
using TvControl;
using TvEngine.Events;
using TvLibrary.Implementations;
using Gentle.Framework;
using TvDatabase;
using SetupTv;

namespace TvEngine
{
  public class DirecTV_SHEF : AnalogChannel, ITvServerPlugin
  {
    #region ITvServerPlugin Members
    public string Name
    {
      get
      {
        return "DirecTV SHEF";
      }
    }
    public string Version
    {
      get
      {
        return "1.0.1.0";
      }
    }
    public string Author
    {
      get
      {
        return "dortefen";
      }
    }
    public bool MasterOnly
    {
      get
      {
        return false;
      }
    }
    // this holds address
    static string _receiverAddress = "";
    /// <summary>
    /// One process-wide address used by every request; the setup page sets it directly before
    /// calling SaveSettings.
    /// </summary>
    internal static string ReceiverAddress
    {
      get
      {
        return _receiverAddress;
      }
      set
      {
        _receiverAddress = value;
      }
    }
    // start plugin
    public void Start(TvControl.IController controller)
    {
      // load config
      TvLibrary.Log.Log.Info("plugin: DirecTV SHEF start");
      // Settings are loaded before subscribing, so the first event handled already uses the stored
      // address.
      LoadSettings();
      // enable receiving TV Server events
      TvLibrary.Interfaces.GlobalServiceProvider.Instance.Get<ITvServerEvent>().OnTvServerEvent += new TvServerEventHandler(DirecTV_SHEF_OnTvServerEvent);
    }
    // stop the plugin
    public void Stop()
    {
      // The registration check keeps Stop from asking for an event service that is no longer
      // registered.
      TvLibrary.Log.Log.Info("plugin: DirecTV SHEF stop");
      // disable receiving TV Server events
      if (TvLibrary.Interfaces.GlobalServiceProvider.Instance.IsRegistered<ITvServerEvent>())
        TvLibrary.Interfaces.GlobalServiceProvider.Instance.Get<ITvServerEvent>().OnTvServerEvent -= new TvServerEventHandler(DirecTV_SHEF_OnTvServerEvent);
    }
    // setup the plugin
    public SectionSettings Setup
    {
      get
      {
        // Each access builds a new page; the page works on the static address, not on this object.
        return new SetupTv.Sections.DirecTV_SHEFSetup();
      }
    }
    #endregion

    #region Send DirecTV Command

    // this method sends a command to the DirecTV box
    static private void SendDTVCommand(string cmd)
    {
      string url = "http://" + _receiverAddress + ":8080/" + cmd;
      System.Net.WebRequest req = System.Net.WebRequest.Create(url);
      using (System.Net.WebResponse resp = req.GetResponse())
      using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
      {
        sr.ReadToEnd();
      }
    }
    #endregion
    #region TV Service Event Handler
    // this method is our TV service event handler
    static private void DirecTV_SHEF_OnTvServerEvent(object sender, EventArgs eventArgs)
    {
      try
      {
        // A failed cast or any failed request ends up in the catch below, where it is only logged,
        // so the server's own tuning carries on.
        TvServerEventArgs tvArgs = (TvServerEventArgs)eventArgs;
        // The early return happens before any event type is checked, so end of timeshifting on
        // such a channel sends no power-off either.
        AnalogChannel currentChannel = tvArgs.channel as AnalogChannel;
        // if channel isn't even an analog channel (such as a radio station playing) don't waste time even dealing with it
        if (currentChannel == null)
          return;

        if (tvArgs.EventType == TvServerEventType.StartZapChannel)
        {
          TvLibrary.Log.Log.Debug("DirecTV SHEF - Channel change for CardId: {0}, Channel: {1} - Channel:{2} - VideoSource: {3}", tvArgs.Card.Id, currentChannel.ChannelNumber, currentChannel.Name, currentChannel.VideoSource.ToString());
          // turn the box on, then tune it to the new channel
          SendDTVCommand("remote/processKey?key=poweron");
          // Runs only if the power-on request succeeded, since an exception from it skips the
          // tune; channel 202 gives major=202.
          SendDTVCommand("tv/tune?major=" + currentChannel.ChannelNumber.ToString() + "&minor=65535");
        }

        if (tvArgs.EventType == TvServerEventType.StartTimeShifting)
        {
          TvLibrary.Log.Log.Debug("DirecTV SHEF - Start time shifting for CardId: {0}, Channel: {1} - Channel:{2} - VideoSource: {3}", tvArgs.Card.Id, currentChannel.ChannelNumber, currentChannel.Name, currentChannel.VideoSource.ToString());
          // make sure the box is turned on
          SendDTVCommand("remote/processKey?key=poweron");
        }

        // Power-off is sent on each analog timeshift end, with no check of other activity on the
        // receiver.
        if (tvArgs.EventType == TvServerEventType.EndTimeShifting)
        {
          TvLibrary.Log.Log.Debug("DirecTV SHEF - End time shifting for CardId: {0}, Channel: {1} - Channel:{2} - VideoSource: {3}", tvArgs.Card.Id, currentChannel.ChannelNumber, currentChannel.Name, currentChannel.VideoSource.ToString());
          // turn the box off
          SendDTVCommand("remote/processKey?key=poweroff");
        }
      }
      catch (Exception ex)
      {
        TvLibrary.Log.Log.Error("DirecTV SHEF - DirecTV_SHEF_OnTvServerEvent(): {0}", ex.Message);
      }
    }
    #endregion
    #region Other Methods
    internal static void LoadSettings()
    {
      try
      {
        TvBusinessLayer layer = new TvBusinessLayer();
        // If the read throws, the catch logs it and the address already in memory stays in use.
        _receiverAddress = layer.GetSetting("DirecTV_SHEF_ReceiverAddress").Value;
      }
      catch (Exception ex)
      {
        TvLibrary.Log.Log.Error("DirecTV SHEF - LoadSettings(): {0}", ex.Message);
      }
    }

    internal static void SaveSettings()
    {
      try
      {
        TvBusinessLayer layer = new TvBusinessLayer();
        // The address is stored as given; the page trims it.
        Setting setting = layer.GetSetting("DirecTV_SHEF_ReceiverAddress");
        // The fetched setting's Value is replaced and only Persist writes it back; a failure is
        // logged and not reported to the page.
        setting.Value = _receiverAddress;
        setting.Persist();
      }
      catch (Exception ex)
      {
        TvLibrary.Log.Log.Error("DirecTV SHEF - SaveSettings(): {0}", ex.Message);
      }
    }
    #endregion

  }
}
