namespace SetupTv.Sections
{
  partial class DirecTV_SHEFSetup
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox groupBoxTest;
    private System.Windows.Forms.TextBox tbAddress;
    private System.Windows.Forms.Button buttonTest;
    private System.Windows.Forms.Label labelAbout;
    private System.Windows.Forms.OpenFileDialog openFileDialog;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBoxTest = new System.Windows.Forms.GroupBox();
      this.tbAddress = new System.Windows.Forms.TextBox();
      this.buttonTest = new System.Windows.Forms.Button();
      this.labelAbout = new System.Windows.Forms.Label();
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.groupBoxTest.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBoxTest
      // 
      this.groupBoxTest.Controls.Add(this.tbAddress);
      this.groupBoxTest.Controls.Add(this.buttonTest);
      this.groupBoxTest.Location = new System.Drawing.Point(8, 14);
      this.groupBoxTest.Name = "groupBoxTest";
      this.groupBoxTest.Size = new System.Drawing.Size(344, 56);
      this.groupBoxTest.TabIndex = 2;
      this.groupBoxTest.TabStop = false;
      this.groupBoxTest.Text = "Address of DirecTV Receiver";
      // 
      // tbAddress
      // 
      this.tbAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbAddress.Location = new System.Drawing.Point(8, 24);
      this.tbAddress.Name = "tbAddress";
      this.tbAddress.Size = new System.Drawing.Size(274, 20);
      this.tbAddress.TabIndex = 0;
      // 
      // buttonTest
      // 
      this.buttonTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonTest.Location = new System.Drawing.Point(288, 24);
      this.buttonTest.Name = "buttonTest";
      this.buttonTest.Size = new System.Drawing.Size(48, 20);
      this.buttonTest.TabIndex = 2;
      this.buttonTest.Text = "Test";
      this.buttonTest.UseVisualStyleBackColor = true;
      this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
      // 
      // labelAbout
      // 
      this.labelAbout.Location = new System.Drawing.Point(8, 320);
      this.labelAbout.Name = "labelAbout";
      this.labelAbout.Size = new System.Drawing.Size(344, 20);
      this.labelAbout.TabIndex = 5;
      this.labelAbout.Text = "Change channels on DirecTV receivers that support SHEF ip control";
      this.labelAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // openFileDialog
      // 
      this.openFileDialog.Filter = "All files|*.*";
      // 
      // DirecTV_SHEFSetup
      // 
      this.Controls.Add(this.labelAbout);
      this.Controls.Add(this.groupBoxTest);
      this.Name = "DirecTV_SHEFSetup";
      this.Size = new System.Drawing.Size(362, 354);
      this.groupBoxTest.ResumeLayout(false);
      this.groupBoxTest.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

  }
}
