/*
 * Shows the state of a report send as a read-only rich text box and a progress bar, both built
 * from resources in the constructor. Update calls UpdateText and then UpdateProgress, and Reset
 * clears the text and sets the bar back to zero.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Intuit.Jalrato.Map.Features.Reporter.UI
{
	/// <summary>
	/// Shows the progress of sending a report as text and a progress bar.
	/// </summary>
	public class ProgressPage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ProgressBar mProgressBar;
		private System.Windows.Forms.RichTextBox mResponse;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public ProgressPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// The method that allows you to change both the progress bar and the text portions at once
        /// </summary>
        public void Update(string message, short percentComplete)
        {
            UpdateText(message);
            UpdateProgress(percentComplete);
        }

        /// <summary>
        /// Change the text body (without updating the actual progress bar)
        /// </summary>
        public void UpdateText(string message)
        {
            // The verbatim pattern matches the literal characters backslash-r-backslash-n, so
            // escaped line breaks in a message show as real line breaks; a null message throws
            // here.
            message = message.Replace(@"\r\n", System.Environment.NewLine);
            // Clearing first means the box shows only the newest message instead of adding to
            // earlier ones.
            mResponse.Text = String.Empty;
            mResponse.AppendText(message);
        }

        /// <summary>
        /// Change the progress bar (without updating the actual text body)
        /// </summary>
        public void UpdateProgress(short percentComplete)
        {
            // Values above 100 are clamped, so 130 shows a full bar; values below zero are passed
            // on unchanged.
            if(percentComplete > 100)
            {
                percentComplete = 100;
            }
            // InitializeComponent sets no Minimum or Maximum, so the bar keeps its 0 to 100 range
            // and the percentage maps onto it directly.
            mProgressBar.Value = percentComplete;
        }

        /// <summary>
        /// If you want to reset both the body of the text and the progress bar
        /// </summary>
        public void Reset()
        {
            mProgressBar.Value = 0;
            mResponse.Text = String.Empty;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressPage));
			this.mProgressBar = new System.Windows.Forms.ProgressBar();
			this.mResponse = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// mProgressBar
			// 
			this.mProgressBar.AccessibleDescription = resources.GetString("mProgressBar.AccessibleDescription");
			this.mProgressBar.AccessibleName = resources.GetString("mProgressBar.AccessibleName");
			this.mProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("mProgressBar.Anchor")));
			this.mProgressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mProgressBar.BackgroundImage")));
			this.mProgressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("mProgressBar.Dock")));
			this.mProgressBar.Enabled = ((bool)(resources.GetObject("mProgressBar.Enabled")));
			this.mProgressBar.Font = ((System.Drawing.Font)(resources.GetObject("mProgressBar.Font")));
			this.mProgressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("mProgressBar.ImeMode")));
			this.mProgressBar.Location = ((System.Drawing.Point)(resources.GetObject("mProgressBar.Location")));
			this.mProgressBar.Name = "mProgressBar";
			this.mProgressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mProgressBar.RightToLeft")));
			this.mProgressBar.Size = ((System.Drawing.Size)(resources.GetObject("mProgressBar.Size")));
			this.mProgressBar.TabIndex = ((int)(resources.GetObject("mProgressBar.TabIndex")));
			this.mProgressBar.Text = resources.GetString("mProgressBar.Text");
			this.mProgressBar.Visible = ((bool)(resources.GetObject("mProgressBar.Visible")));
			// 
			// mResponse
			// 
			this.mResponse.AccessibleDescription = resources.GetString("mResponse.AccessibleDescription");
			this.mResponse.AccessibleName = resources.GetString("mResponse.AccessibleName");
			this.mResponse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("mResponse.Anchor")));
			this.mResponse.AutoSize = ((bool)(resources.GetObject("mResponse.AutoSize")));
			this.mResponse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mResponse.BackgroundImage")));
			this.mResponse.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.mResponse.BulletIndent = ((int)(resources.GetObject("mResponse.BulletIndent")));
			this.mResponse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("mResponse.Dock")));
			this.mResponse.Enabled = ((bool)(resources.GetObject("mResponse.Enabled")));
			this.mResponse.Font = ((System.Drawing.Font)(resources.GetObject("mResponse.Font")));
			this.mResponse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("mResponse.ImeMode")));
			this.mResponse.Location = ((System.Drawing.Point)(resources.GetObject("mResponse.Location")));
			this.mResponse.MaxLength = ((int)(resources.GetObject("mResponse.MaxLength")));
			this.mResponse.Multiline = ((bool)(resources.GetObject("mResponse.Multiline")));
			this.mResponse.Name = "mResponse";
			this.mResponse.ReadOnly = true;
			this.mResponse.RightMargin = ((int)(resources.GetObject("mResponse.RightMargin")));
			this.mResponse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mResponse.RightToLeft")));
			this.mResponse.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("mResponse.ScrollBars")));
			this.mResponse.Size = ((System.Drawing.Size)(resources.GetObject("mResponse.Size")));
			this.mResponse.TabIndex = ((int)(resources.GetObject("mResponse.TabIndex")));
			this.mResponse.Text = resources.GetString("mResponse.Text");
			this.mResponse.Visible = ((bool)(resources.GetObject("mResponse.Visible")));
			this.mResponse.WordWrap = ((bool)(resources.GetObject("mResponse.WordWrap")));
			this.mResponse.ZoomFactor = ((float)(resources.GetObject("mResponse.ZoomFactor")));
			// 
			// ProgressPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.mResponse);
			this.Controls.Add(this.mProgressBar);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ProgressPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion
	}
}
