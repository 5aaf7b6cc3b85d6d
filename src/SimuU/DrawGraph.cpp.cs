/*
 * Plots a histogram of simulated values against a chi-square density in a window whose bitmap can
 * be saved as BMP. The caller passes a count, a pointer to the values and the degrees of freedom
 * through SetValues, then calls InitMe. InitMe bins the values, samples the density and draws both
 * on one shared vertical scale. Gd2 supplies the gamma term of the density, and xpos and ypos map
 * unit fractions to pixels inside the plot margins.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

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
            if (this.components != null)
            {
                this.components.Dispose();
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
		/// Returns Gamma(d/2) by the recurrence Gamma(z) = (z-1)Gamma(z-1). For even d it is
		/// (d/2-1)!, so d=6 gives 2*1 = 2. For odd d it starts from Gamma(1/2) = sqrt(pi), so d=5
		/// gives 1.5*0.5*sqrt(pi) ≈ 1.329.
		/// </summary>
		private double Gd2(int d)
		{
			double gamma;
			if (d % 2 == 0)
			{
				gamma = 1.0;
				int k = d / 2 - 1;
				if (k > 1)
				{
					do
					{
						gamma = k * gamma;
						k--;
					}
					while (k > 1);
				}
			}
			else
			{
				gamma = System.Math.Sqrt(System.Math.PI);
				double half = d * 0.5;
				if (half > 0.6)
				{
					double factor = half - 1.0;
					// The 0.6 and 0.45 thresholds stop the half-integer countdown (1.5, 0.5, -0.5,
					// ...) after the 0.5 factor; d=1 skips the loop and keeps sqrt(pi).
					if (factor > 0.45)
					{
						do
						{
							gamma = factor * gamma;
							factor -= 1.0;
						}
						while (factor > 0.45);
					}
				}
			}
			return gamma;
		}
		/// <summary>
		/// Chi-square density x^(df/2-1) e^(-x/2) / (Gamma(df/2) 2^(df/2)); for df=2 and x=2 it is
		/// e^-1/2 ≈ 0.184.
		/// </summary>
		private double chi2Distri(double x, int df)
		{
			double half = df * 0.5;
			return System.Math.Pow(x, half - 1.0) * System.Math.Exp(x * -0.5) / (this.Gd2(df) * System.Math.Pow(2.0, half));
		}
		public unsafe void SetValues(int vNSimu, double* vLambda, int vdf)
		{
			this.NSimu = vNSimu;
			this.Lambda = vLambda;
			this.chi_df = vdf;
		}
		/// <summary>
		/// Draws into a new bitmap under the buttons: the axes, the histogram of the NSimu values
		/// as a density in ncat bins over 0..max_x, and the chi-square density with chi_df df.
		/// Lambda is read here, so the caller keeps its buffer valid until this returns.
		/// </summary>
		public unsafe void InitMe()
		{
			this.pictureBox1.Location = new System.Drawing.Point(0, 26);
			this.pictureBox1.Size = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height - 26);
			Bitmap bitmap = new Bitmap(this.pictureBox1.Width, this.pictureBox1.Height);
			this.pictureBox1.Image = bitmap;
			this.PlotLeft = 20;
			this.PlotRight = bitmap.Width - 20;
			this.PlotTop = 20;
			this.PlotBottom = 220;
			this.ncat = 30;
			// The range is the mean df plus four standard deviations sqrt(2df). For df=4 that is 4
			// + 4*2.83 ≈ 15.3, so each of the 30 bins is about 0.51 wide.
			this.max_x = this.chi_df + 4.0 * System.Math.Sqrt(2.0 * this.chi_df);
			double width = this.max_x / this.ncat;
			double[] bar = new double[this.ncat];
			this.max_chi2 = 0.0;
			for (int n = 0; n < this.NSimu; n++)
			{
				int k = (int)(this.Lambda[n] / width);
				if (0 <= k && k < this.ncat)
				{
					// Each hit adds 1/(NSimu*width), so the bars form a density whose area is the
					// share of values inside the range, comparable with the curve. Values at or
					// past max_x are left out.
					bar[k] += 1.0 / (this.NSimu * width);
					this.max_chi2 = System.Math.Max(this.max_chi2, bar[k]);
				}
			}
			double[] density = new double[this.PlotRight - this.PlotLeft];
			for (int i = 0; i < density.Length; i++)
			{
				// There is one sample per pixel column, at x = max_x*(i+1)/len, so x=0 is never
				// evaluated; the density is infinite there for df=1.
				density[i] = this.chi2Distri(this.max_x * (i + 1) / density.Length, this.chi_df);
				this.max_chi2 = System.Math.Max(this.max_chi2, density[i]);
			}
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				for (int k = 0; k < this.ncat; k++)
				{
					int left = this.xpos((double)k / this.ncat);
					// max_chi2 holds the tallest bar or curve point, so the highest of either
					// reaches PlotTop.
					int top = this.ypos(bar[k] / this.max_chi2);
					Rectangle rect = new Rectangle(left, top, this.xpos((double)(k + 1) / this.ncat) - left, this.ypos(0.0) - top);
					graphics.FillRectangle(Brushes.LightBlue, rect);
					graphics.DrawRectangle(Pens.SteelBlue, rect);
				}
				Point[] curve = new Point[density.Length];
				for (int i = 0; i < density.Length; i++)
				{
					curve[i] = new Point(this.xpos((double)(i + 1) / density.Length), this.ypos(density[i] / this.max_chi2));
				}
				graphics.DrawLines(Pens.Red, curve);
				graphics.DrawLine(Pens.Black, this.xpos(0.0), this.ypos(0.0), this.xpos(1.0), this.ypos(0.0));
				graphics.DrawLine(Pens.Black, this.xpos(0.0), this.ypos(0.0), this.xpos(0.0), this.ypos(1.0));
			}
		}
		public int xpos(double x)
		{
			return (int)((this.PlotRight - this.PlotLeft) * x + this.PlotLeft);
		}
		public int ypos(double y)
		{
			// Flips the axis: 0 maps to PlotBottom (220) and 1 to PlotTop (20), so 0.5 gives 120.
			return (int)(this.PlotBottom - (this.PlotBottom - this.PlotTop) * y);
		}
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
			// Also closes the form held in ParentForm, which MyForm sets to itself.
			this.ParentForm.Close();
		}
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			this.saveFileDialog1.FileName = "";
			this.saveFileDialog1.Filter = "BitMapFile (*.bmp)|*.bmp";
			if (this.saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
			{
				// Writes the bitmap drawn by InitMe in BMP format, then moves focus to Close.
				this.pictureBox1.Image.Save(this.saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
				MessageBox.Show(this.saveFileDialog1.FileName + " was saved.");
				this.buttonClose.Focus();
			}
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
