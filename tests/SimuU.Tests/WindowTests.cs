/*
 * Drives MyForm as a user would: each test shows a fresh form, types into one named text box,
 * clicks GO and inspects labelMsg and the windows in Application.OpenForms. Valid input must open
 * a DrawGraph window, and each wrong value must be named and open nothing. Dispose closes every
 * open form so that no window outlives its test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SimuU.Tests
{
	// One class, so these tests run one at a time: they share Application.OpenForms.
	public class WindowTests : IDisposable
	{
		private readonly MyForm form = new MyForm();

		public WindowTests()
		{
			this.form.Show();
		}

		public void Dispose()
		{
			// Copies OpenForms first, since each Close removes a form from that collection while
			// it is being walked.
			foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
			{
				open.Close();
			}
		}

		/// <summary>
		/// Returns the single open DrawGraph, or null when GO opened none.
		/// </summary>
		private DrawGraph Go(string box, string text)
		{
			this.form.Controls[box].Text = text;
			((Button)this.form.Controls["buttonGO"]).PerformClick();
			return Application.OpenForms.OfType<DrawGraph>().SingleOrDefault();
		}

		[Fact]
		public void GoShowsTheShareAtOrBelowLambdaAndOpensTheGraph()
		{
			DrawGraph graph = this.Go("textBoxLambda", "0.5");
			string message = this.form.Controls["labelMsg"].Text;
			Assert.StartsWith("P(U <= Lambda) = ", message);
			// Parses what follows the 17-character prefix, which must lie between 0.315 and 0.375.
			Assert.InRange(double.Parse(message.Substring(17)), 0.315, 0.375);
			Assert.NotNull(graph);
			Assert.Empty(Application.OpenForms.OfType<SimuLambda.DispMsg>());
		}

		[Theory]
		[InlineData("textBoxU", "0", "u ")]
		[InlineData("textBoxG", "x", "g ")]
		[InlineData("textBoxNr", "1", "N - r ")]
		[InlineData("textBoxLambda", "", "Lambda ")]
		[InlineData("textBoxLambda", "1.5", "Lambda ")]
		public void AWrongValueIsNamedAndNothingIsSimulated(string box, string text, string named)
		{
			this.Go(box, text);
			Assert.StartsWith(named, this.form.Controls["labelMsg"].Text);
			// The main form must remain the only open window.
			Assert.Equal(new Form[] { this.form }, Application.OpenForms.Cast<Form>());
		}

		[Fact]
		public void CloseOnTheMainWindowClosesIt()
		{
			((Button)this.form.Controls["buttonClose"]).PerformClick();
			Assert.True(this.form.IsDisposed);
			Assert.Empty(Application.OpenForms);
		}

		[Fact]
		public void TheGraphDrawsBarsAndTheCurveIntoAPictureOfItsOwnSize()
		{
			PictureBox picture = (PictureBox)this.Go("textBoxLambda", "0.5").Controls["pictureBox1"];
			Bitmap image = (Bitmap)picture.Image;
			// The bitmap must match the picture box, and a scan of every pixel must find both
			// LightBlue and Red.
			Assert.Equal(picture.Size, image.Size);
			HashSet<int> colours = new HashSet<int>();
			for (int x = 0; x < image.Width; x++)
			{
				for (int y = 0; y < image.Height; y++)
				{
					colours.Add(image.GetPixel(x, y).ToArgb());
				}
			}
			Assert.Contains(Color.LightBlue.ToArgb(), colours);
			Assert.Contains(Color.Red.ToArgb(), colours);
		}

		[Fact]
		public void XposAndYposMapZeroAndOneOntoThePlotEdges()
		{
			DrawGraph graph = this.Go("textBoxLambda", "0.5");
			Assert.Equal(new[] { graph.PlotLeft, graph.PlotRight, graph.PlotBottom, graph.PlotTop },
				new[] { graph.xpos(0.0), graph.xpos(1.0), graph.ypos(0.0), graph.ypos(1.0) });
			// Top lies above bottom in screen pixels, where y grows downward.
			Assert.True(graph.PlotTop < graph.PlotBottom);
		}

		[Fact]
		public void CloseOnTheGraphClosesTheMainWindowToo()
		{
			DrawGraph graph = this.Go("textBoxLambda", "0.5");
			((Button)graph.Controls["buttonClose"]).PerformClick();
			Assert.True(graph.IsDisposed);
			// Closing the graph must dispose the main window as well.
			Assert.True(this.form.IsDisposed);
		}
	}
}
