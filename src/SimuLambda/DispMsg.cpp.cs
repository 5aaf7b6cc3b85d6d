/*
 * Shows a small window whose label reads "Calculating...". InitMe forces an immediate repaint, so
 * the text is visible even while the caller keeps the UI thread busy in a long loop that pumps no
 * messages.
 */
using System;
using System.Windows.Forms;

namespace SimuLambda
{
	public class DispMsg : System.Windows.Forms.Form
	{
		private Label label1;
		private System.ComponentModel.Container components;
		public DispMsg()
		{
			try
			{
				this.InitializeComponent();
			}
			catch
			{
				// If building the controls fails, the half-made form is disposed before the
				// exception reaches the caller.
				base.Dispose(true);
				throw;
			}
		}
		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			System.Drawing.Point location = new System.Drawing.Point(82, 53);
			this.label1.Location = location;
			this.label1.Name = "label1";
			System.Drawing.Size size = new System.Drawing.Size(110, 19);
			this.label1.Size = size;
			this.label1.TabIndex = 0;
			this.label1.Text = "Calculating...";
			System.Drawing.SizeF sizeF = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleDimensions = sizeF;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			size = new System.Drawing.Size(284, 128);
			this.ClientSize = size;
			this.Controls.Add(this.label1);
			this.Name = "DispMsg";
			this.Text = "DispMsg";
			this.Load += new System.EventHandler(this.DispMsg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private void DispMsg_Load(object sender, System.EventArgs e)
		{
			this.Update();
		}
		public void InitMe()
		{
			this.Update();
		}
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
