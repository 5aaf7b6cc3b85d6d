using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace SimuU
{
	public class DrawGraph : System.Windows.Forms.Form
	{
		private Button buttonSave;
		private Button buttonClose;
		private PictureBox pictureBox1;
		private SaveFileDialog saveFileDialog1;
		private System.ComponentModel.Container components;
		private int NSimu;
		private unsafe double* Lambda;
		public new System.Windows.Forms.Form ParentForm;
		public int PlotLeft;
		public int PlotRight;
		public int PlotTop;
		public int PlotBottom;
		public int chi_df;
        public double max_chi2;
        public double max_x;
		public int ncat;
		public DrawGraph()
		{
			try
			{
				this.InitializeComponent();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}
        private void DisposeComponents()
        {
            System.ComponentModel.Container a = components;
            if (a != null)
            {
                a.Dispose();
            }
        }
		private void InitializeComponent()
		{
			this.buttonSave = new Button();
			this.buttonClose = new Button();
			this.pictureBox1 = new PictureBox();
			this.saveFileDialog1 = new SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			this.SuspendLayout();
			System.Drawing.Point location = new System.Drawing.Point(12, 1);
			this.buttonSave.Location = location;
			this.buttonSave.Name = "buttonSave";
			System.Drawing.Size size = new System.Drawing.Size(75, 23);
			this.buttonSave.Size = size;
			this.buttonSave.TabIndex = 0;
			this.buttonSave.Text = "Save";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			location = new System.Drawing.Point(136, 1);
			this.buttonClose.Location = location;
			this.buttonClose.Name = "buttonClose";
			size = new System.Drawing.Size(75, 23);
			this.buttonClose.Size = size;
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			location = new System.Drawing.Point(70, 91);
			this.pictureBox1.Location = location;
			this.pictureBox1.Name = "pictureBox1";
			size = new System.Drawing.Size(100, 50);
			this.pictureBox1.Size = size;
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			System.Drawing.SizeF sizeF = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleDimensions = sizeF;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			size = new System.Drawing.Size(284, 262);
			this.ClientSize = size;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonSave);
			this.Name = "DrawGraph";
			this.Text = "DrawGraph";
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Returns Gamma(d/2) for d &gt;= 1. For even d this is (d/2-1)!, so d=6 gives 2. For odd d
		/// it is sqrt(pi) times the half-integers below d/2, so d=5 gives 1.5*0.5*sqrt(pi). The 0.6
		/// and 0.45 limits allow for rounding.
		/// </summary>
		private double Gd2(int d)
		{
			double num;
			int num2;
			if (d % 2 == 0)
			{
				num = 1.0;
				int num3 = d / 2 - 1;
				if (num3 > 1)
				{
					num2 = num3;
					do
					{
						num = (double)num2 * num;
						num2--;
					}
					while (num2 > 1);
				}
			}
			else
			{
				num = System.Math.Sqrt(3.1415926535897931);
				double num4 = (double)d * 0.5;
				if (num4 > 0.6)
				{
					double num5 = num4 - 1.0;
					if (num5 > 0.45)
					{
						do
						{
							num = num5 * num;
							num5 -= 1.0;
						}
						while (num5 > 0.45);
					}
				}
			}
			return num;
		}
		/// <summary>
		/// Chi-square density with df degrees of freedom; df=2 and x=2 give e^-1/2, about 0.184.
		/// </summary>
		private double chi2Distri(double x, int df)
		{
			double num = (double)df * 0.5;
			double num2 = System.Math.Pow(x, num - 1.0) * System.Math.Exp(x * -0.5);
			return num2 / (this.Gd2(df) * System.Math.Pow(2.0, num));
		}
		public unsafe void SetValues(int vNSimu, double* vLambda, int vdf)
		{
			this.NSimu = vNSimu;
			// Only the pointer is kept, so the caller's buffer must stay valid while this form
			// reads it.
			this.Lambda = vLambda;
			this.chi_df = vdf;
		}
		/// <summary>
		/// Maps x in 0..1 onto PlotLeft..PlotRight.
		/// </summary>
		public int xpos(double x)
		{
			int num = this.PlotLeft;
			return (int)((this.PlotRight - num) * x + num);
		}
		/// <summary>
		/// Maps y=0 to PlotBottom and y=1 to PlotTop; with top 20, bottom 220 and y=0.5 the result
		/// is 120.
		/// </summary>
		public int ypos(double y)
		{
			int num = this.PlotTop;
			return (int)(num - (num - this.PlotBottom) * y);
		}
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
			// This field hides Form.ParentForm and must be assigned before Close is clicked.
			this.ParentForm.Close();
		}
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			this.saveFileDialog1.FileName = "";
			this.saveFileDialog1.Filter = "BitMapFile (*.bmp)|*.bmp";
			if (this.saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
			{
				// pictureBox1.Image must have been set before saving.
				this.pictureBox1.Image.Save(this.saveFileDialog1.FileName);
				MessageBox.Show(this.saveFileDialog1.FileName + " was saved.");
				this.buttonClose.Focus();
			}
		}
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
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
