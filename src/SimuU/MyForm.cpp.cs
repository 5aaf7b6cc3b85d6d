/*
 * Reads u, g, N-r and Lambda from text boxes, runs a Monte Carlo simulation of a product of Beta
 * variates, and reports the share of results at or below Lambda. While the loop runs, a DispMsg
 * window shows a progress message. Afterwards the chi-square-scaled results are pinned and handed
 * to a DrawGraph window, which reads them in InitMe and can also close this form.
 */
using System;
using System.Windows.Forms;

namespace SimuU
{
	public partial class MyForm : System.Windows.Forms.Form
	{
		private SaveFileDialog saveFileDialog1;
		private Button buttonGO;
		private Button buttonClose;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label labelMsg;
		private TextBox textBoxU;
		private TextBox textBoxG;
		private TextBox textBoxNr;
        private Label label4;
		private TextBox textBoxLambda;
        private System.ComponentModel.Container components;
		public MyForm()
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
            this.saveFileDialog1 = new SaveFileDialog();
            this.buttonGO = new Button();
            this.buttonClose = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.labelMsg = new Label();
			this.textBoxU = new TextBox();
			this.textBoxG = new TextBox();
            this.textBoxNr = new TextBox();
            this.label4 = new Label();
			this.textBoxLambda = new TextBox();
            this.SuspendLayout();
			System.Drawing.Point location = new System.Drawing.Point(48, 209);
			this.buttonGO.Location = location;
			this.buttonGO.Name = "buttonGO";
			System.Drawing.Size size = new System.Drawing.Size(75, 23);
			this.buttonGO.Size = size;
			this.buttonGO.TabIndex = 4;
			this.buttonGO.Text = "GO";
			this.buttonGO.UseVisualStyleBackColor = true;
			this.buttonGO.Click += new System.EventHandler(this.buttonGO_Click);
			location = new System.Drawing.Point(159, 209);
			this.buttonClose.Location = location;
			this.buttonClose.Name = "buttonClose";
			size = new System.Drawing.Size(75, 23);
			this.buttonClose.Size = size;
			this.buttonClose.TabIndex = 5;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(111, 62);
			this.label1.Location = location;
			this.label1.Name = "label1";
			size = new System.Drawing.Size(29, 16);
			this.label1.Size = size;
			this.label1.TabIndex = 2;
			this.label1.Text = "u =";
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(113, 91);
			this.label2.Location = location;
			this.label2.Name = "label2";
			size = new System.Drawing.Size(28, 16);
			this.label2.Size = size;
			this.label2.TabIndex = 3;
			this.label2.Text = "g =";
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(86, 132);
			this.label3.Location = location;
			this.label3.Name = "label3";
			size = new System.Drawing.Size(55, 16);
			this.label3.Size = size;
			this.label3.TabIndex = 4;
			this.label3.Text = "N - r =";
			this.labelMsg.AutoSize = true;
			this.labelMsg.Font = new System.Drawing.Font("MS UI Gothic", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(45, 22);
			this.labelMsg.Location = location;
			this.labelMsg.Name = "labelMsg";
			size = new System.Drawing.Size(189, 15);
			this.labelMsg.Size = size;
			this.labelMsg.TabIndex = 5;
			this.labelMsg.Text = "値を設定してGOボタンをクリック";
			this.textBoxU.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(146, 55);
			this.textBoxU.Location = location;
			this.textBoxU.Name = "textBoxU";
			size = new System.Drawing.Size(59, 23);
			this.textBoxU.Size = size;
			this.textBoxU.TabIndex = 0;
			this.textBoxU.Text = "2";
			this.textBoxG.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(147, 91);
			this.textBoxG.Location = location;
			this.textBoxG.Name = "textBoxG";
			size = new System.Drawing.Size(59, 23);
			this.textBoxG.Size = size;
			this.textBoxG.TabIndex = 1;
			this.textBoxG.Text = "2";
			this.textBoxNr.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(146, 129);
			this.textBoxNr.Location = location;
			this.textBoxNr.Name = "textBoxNr";
			size = new System.Drawing.Size(59, 23);
			this.textBoxNr.Size = size;
			this.textBoxNr.TabIndex = 2;
			this.textBoxNr.Text = "7";
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(66, 168);
			this.label4.Location = location;
			this.label4.Name = "label4";
			size = new System.Drawing.Size(74, 16);
			this.label4.Size = size;
			this.label4.TabIndex = 9;
			this.label4.Text = "Lambda =";
			this.textBoxLambda.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			location = new System.Drawing.Point(146, 168);
			this.textBoxLambda.Location = location;
			this.textBoxLambda.Name = "textBoxLambda";
			size = new System.Drawing.Size(75, 23);
			this.textBoxLambda.Size = size;
			this.textBoxLambda.TabIndex = 3;
			this.textBoxLambda.Text = "0.5";
			System.Drawing.SizeF sizeF = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleDimensions = sizeF;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			size = new System.Drawing.Size(284, 262);
			this.ClientSize = size;
            this.Controls.Add(this.textBoxLambda);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxNr);
			this.Controls.Add(this.textBoxG);
			this.Controls.Add(this.textBoxU);
            this.Controls.Add(this.labelMsg);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonGO);
            this.Name = "MyForm";
            this.Text = "MyForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Draws NSimu values of U(u, g, N-r), each the product over i = 1..u of independent
		/// Beta((N-r-i+1)/2, g/2), shows the share at or below Lambda and graphs Bartlett's
		/// chi-square -(N-r-(u-g+1)/2) ln U against the chi-square density with u*g df.
		/// </summary>
		private unsafe void buttonGO_Click(object sender, System.EventArgs e)
		{
			int u, g, nr;
			double lambda;
			if (!int.TryParse(this.textBoxU.Text, out u) || u < 1)
			{
				this.labelMsg.Text = "u must be a whole number of 1 or more";
				return;
			}
			if (!int.TryParse(this.textBoxG.Text, out g) || g < 1)
			{
				this.labelMsg.Text = "g must be a whole number of 1 or more";
				return;
			}
			// Requiring N-r >= u keeps every df passed to ChiSquare, nr-i+1 for i up to u, at 1 or
			// more.
			if (!int.TryParse(this.textBoxNr.Text, out nr) || nr < u)
			{
				this.labelMsg.Text = "N - r must be a whole number of u or more";
				return;
			}
			if (!double.TryParse(this.textBoxLambda.Text, out lambda) || !(lambda > 0.0 && lambda <= 1.0))
			{
				this.labelMsg.Text = "Lambda must be a number in (0, 1]";
				return;
			}
			const int NSimu = 10000;
			SimuLambda.DispMsg msg = new SimuLambda.DispMsg();
			msg.Show();
			// Show followed by InitMe paints the message before the loop below blocks the UI
			// thread.
			msg.InitMe();
			System.Random rnd = new System.Random();
			double[] chi = new double[NSimu];
			int below = 0;
			for (int n = 0; n < NSimu; n++)
			{
				double U = 1.0;
				for (int i = 1; i <= u; i++)
				{
					double x = ChiSquare(rnd, nr - i + 1);
					// x/(x+y) with independent chi-squares of a and b df is Beta(a/2, b/2), so U
					// stays in (0, 1]. With the defaults u=2, g=2 and N-r=7, the two factors use 7
					// and 6 df over 2.
					U *= x / (x + ChiSquare(rnd, g));
				}
				if (U <= lambda)
				{
					below++;
				}
				// With the defaults the multiplier is 7 - (2-2+1)/2 = 6.5, and the graph compares
				// the results with u*g = 4 df.
				chi[n] = -(nr - (u - g + 1) * 0.5) * System.Math.Log(U);
			}
			msg.Close();
			this.labelMsg.Text = string.Format("P(U <= Lambda) = {0:F3}", (double)below / NSimu);
			DrawGraph graph = new DrawGraph();
			graph.ParentForm = this;
			// fixed pins chi so the pointer stays valid while pinned. InitMe must run inside this
			// block, because graph keeps the pointer after the block ends.
			fixed (double* p = chi)
			{
				graph.SetValues(NSimu, p, u * g);
				graph.InitMe();
			}
			graph.Show();
		}
		/// <summary>
		/// A chi-square draw with df degrees of freedom: the sum of df squared standard normals,
		/// each made by Box-Muller.
		/// </summary>
		private static double ChiSquare(System.Random rnd, int df)
		{
			double sum = 0.0;
			for (int k = 0; k < df; k++)
			{
				// 1 - NextDouble() lies in (0, 1], so Log never sees zero; a df of 0 returns 0.
				double z = System.Math.Sqrt(-2.0 * System.Math.Log(1.0 - rnd.NextDouble())) * System.Math.Cos(2.0 * System.Math.PI * rnd.NextDouble());
				sum += z * z;
			}
			return sum;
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
