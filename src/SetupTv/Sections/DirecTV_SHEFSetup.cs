/*
 * Settings page that edits the DirecTV receiver address held in the plugin's static field. It
 * loads the address from the stored settings when shown, and trims and saves it when left. A Test
 * button sends a power-on key request straight to the receiver over HTTP, so the address can be
 * checked without the server tuning anything.
 */
using System;
using System.Windows.Forms;

namespace SetupTv.Sections
{
  [System.CLSCompliant(false)]

  public partial class DirecTV_SHEFSetup : SectionSettings
  {
    /// <summary>
    /// Reads and writes the text box directly and untrimmed; trimming happens only when saving and
    /// when testing.
    /// </summary>
    public string ReceiverAddress
    {
      get
      {
        return tbAddress.Text;
      }
      set
      {
        tbAddress.Text = value;
      }
    }

    #region constructor

    public DirecTV_SHEFSetup()
    {
      InitializeComponent();
    }

    #endregion

    #region Setup event handlers

    public override void OnSectionDeActivated()
    {
      // The trimmed text must reach the shared static before SaveSettings, because SaveSettings
      // persists whatever that static holds.
      TvEngine.DirecTV_SHEF.ReceiverAddress = ReceiverAddress.Trim();
      TvEngine.DirecTV_SHEF.SaveSettings();
      base.OnSectionDeActivated();
      TvLibrary.Log.Log.Info("DirecTV SHEF: Configuration deactivated");
    }

    public override void OnSectionActivated()
    {
      // Reloads from the database first so the box shows the stored value; if loading fails, the
      // address already in memory is shown instead.
      TvEngine.DirecTV_SHEF.LoadSettings();
      ReceiverAddress = TvEngine.DirecTV_SHEF.ReceiverAddress;
      base.OnSectionActivated();
      TvLibrary.Log.Log.Info("DirecTV SHEF: Configuration activated for DirecTV receiver at " + ReceiverAddress);
    }

    #endregion

    private void buttonTest_Click(object sender, EventArgs e)
    {
      String ip = tbAddress.Text.Trim();

      if (ip.Length == 0)
      {
        MessageBox.Show(this, "You must specify the address of the DirecTV Receiver", "Missing address", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }

      try
      {
        System.Net.WebRequest req = System.Net.WebRequest.Create("http://" + ip + ":8080/remote/processKey?key=poweron");
        using (System.Net.WebResponse resp = req.GetResponse())
        using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
        {
          sr.ReadToEnd();
        }
        MessageBox.Show(this, "Your DirecTV receiver should have turned on", "DirecTV receiver communication ok", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception ex)
      {
        TvLibrary.Log.Log.Error("DirecTV_SHEF - Config Test: {0}", ex.Message);
        MessageBox.Show(this, "Could not successfully communicate with your DirecTV receiver:\n\n" + ex.Message, "DirecTV receiver communication failed", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
    }

  }
}
