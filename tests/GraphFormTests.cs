/*
 * Drives the graph window through its private controls and parts via Ui, checking where axes,
 * grid, tick labels and samples land in pixels. Open shows the form and pumps messages so the
 * first plot exists before a test reads it. Picture draws Axis, Ruled and Graph onto a bitmap so
 * colours can be sampled without the screen. With the default scale of 10 pixels per unit and the
 * origin at (121,126), a sample (x,y) lands at (121+10x, 126-10y), since screen y grows downward.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Calcurator.Tests {
	// The plot area, panel_DrawArea, is (7,21) 229x211, so the origin starts at (121,126).
	public class GraphFormTests {
		/// <summary>
		/// DoEvents runs the messages queued by Show before the test reads any field.
		/// </summary>
		static GraphForm Open(string formula) {
			var form = GraphForm.Instance(formula);
			form.Show();
			Application.DoEvents();
			return form;
		}
		/// <summary>
		/// Per the tests, GraphPoint.Empty marks the end of the right sweep, whose samples run from
		/// X=0 up to the plot area's right edge.
		/// </summary>
		static GraphPoint[] Samples(GraphForm form) {
			return Ui.Field<ArrayList>(Ui.Field<Graph>(form, "Graph"), "mGraphPointList").Cast<GraphPoint>().ToArray();
		}
		/// <summary>
		/// Each RuledLinePoint holds one grid line's end points, its tick label and where that
		/// label is drawn.
		/// </summary>
		static RuledLinePoint[] Ticks(GraphForm form) {
			return Ui.Field<ArrayList>(Ui.Field<Ruled>(form, "Ruled"), "RuledDrawPosList").Cast<RuledLinePoint>().ToArray();
		}
		static void Click(GraphForm form, string button) {
			Ui.Field<Button>(form, button).PerformClick();
		}
		static void Toggle(GraphForm form, string checkBox) {
			// A user's click toggles CheckState; under Mono setting Checked raises no CheckStateChanged.
			Ui.Raise(Ui.Field<CheckBox>(form, checkBox), "OnClick", EventArgs.Empty);
		}
		/// <summary>
		/// The three parts draw straight onto a white bitmap of the main window's client size, with
		/// no form painting involved.
		/// </summary>
		static Bitmap Picture(GraphForm form) {
			var picture = new Bitmap(240, 294);
			using(var g = Graphics.FromImage(picture)) {
				g.Clear(Color.White);
				Ui.Field<Axis>(form, "Axis").Draw(g);
				Ui.Field<Ruled>(form, "Ruled").Draw(g);
				Ui.Field<Graph>(form, "Graph").Draw(g);
			}
			return picture;
		}
		/// <summary>
		/// Right and Bottom are exclusive, so a 1-pixel-wide area checks a single column.
		/// </summary>
		static int Count(Bitmap picture, Rectangle area, Func<Color, bool> match) {
			int count = 0;
			for(int x = area.Left; x < area.Right; x++) {
				for(int y = area.Top; y < area.Bottom; y++) {
					if(match(picture.GetPixel(x, y))) count++;
				}
			}
			return count;
		}

		/// <summary>
		/// A channel at 128 or above fails the test, so neither light gray grid lines nor pure red
		/// count as dark.
		/// </summary>
		static bool Dark(Color c) {
			return c.R < 128 && c.G < 128 && c.B < 128;
		}
		/// <summary>
		/// Only exact red matches, so blended edge pixels of the curve are not counted.
		/// </summary>
		static bool Red(Color c) {
			return c.ToArgb() == Color.Red.ToArgb();
		}

		[Fact]
		public void OpensWithAxesAtTheCentreGridAndCurve() {
			var form = Open("Sin(X)*3");
			try {
				Assert.Equal("Graph", form.Text);
				Assert.Equal(new Point(121, 126), GraphComponent.OriginPoint);
				var picture = Picture(form);
				Assert.Equal(Color.Black.ToArgb(), picture.GetPixel(200, 126).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), picture.GetPixel(121, 60).ToArgb());
				// (141,40) lies on the vertical grid line two units right of the origin, away from
				// both axes.
				Assert.Equal(Color.LightGray.ToArgb(), picture.GetPixel(141, 40).ToArgb());
				// At x=151 (X=3), Sin(3)*3 is about 0.42, which is 4.23 px at 10 px per unit; the
				// cast truncates that to 4, giving y=122.
				Assert.Equal(Color.Red.ToArgb(), picture.GetPixel(151, 126 - (int)(Math.Sin(3) * 30)).ToArgb());
				var samples = Samples(form);
				// The last sample before the Empty marker sits at the right edge of the plot area:
				// 121 + 11×10 = 231.
				Assert.Equal(231, samples[Array.IndexOf(samples, GraphPoint.Empty) - 1].mDrawPoint.X);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void GridCoversThePlotAreaWithNumberedTicks() {
			var form = Open("X");
			try {
				var ticks = Ticks(form);
				var vertical = ticks.Where(t => t.StartX == t.EndX).ToArray();
				var horizontal = ticks.Where(t => t.StartY == t.EndY).ToArray();
				Assert.Equal(ticks.Length, vertical.Length + horizontal.Length);
				// Vertical lines span the plot area's height, from 21 to 21+211=232, and
				// horizontal lines span its width, from 7 to 7+229=236.
				Assert.All(vertical, t => Assert.Equal(new[] { 21, 232 }, new[] { t.StartY, t.EndY }));
				Assert.All(horizontal, t => Assert.Equal(new[] { 7, 236 }, new[] { t.StartX, t.EndX }));
				// Tick 11 is 110 px right of the origin, at 231, and tick -11 is at 11; the labels
				// for ticks 10 and -10 sit 100 px above and below y=126.
				Assert.Equal(new Point(231, 126), vertical.Single(t => t.SignNumber == "11").SignNumberPos);
				Assert.Equal(new Point(11, 126), vertical.Single(t => t.SignNumber == "-11").SignNumberPos);
				Assert.Equal(new Point(121, 26), horizontal.Single(t => t.SignNumber == "10").SignNumberPos);
				Assert.Equal(new Point(121, 226), horizontal.Single(t => t.SignNumber == "-10").SignNumberPos);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void DrawButtonReadsEveryInput() {
			var form = Open("X");
			try {
				// AutoDraw is turned off first, so the step, zoom and move wait until Draw reads
				// them together.
				Toggle(form, "checkBox_AutoDraw");
				Ui.Field<TextBox>(form, "AddPoint").Text = "2";
				Ui.Field<TrackBar>(form, "Magnification").Value = 20;
				Click(form, "button_up");
				Toggle(form, "checkBox_ShowGraphPoint");
				Click(form, "button_Draw");
				// Step 2 makes sample 1 the point X=2. At 20 px per unit, with the origin moved
				// down to (121,136) by up, it lands at (121+40, 136-40) = (161,96).
				Assert.Equal(new GraphPoint(new Point(161, 96), 2, 2), Samples(form)[1]);
				Assert.True(Ui.Field<Graph>(form, "Graph").ShowGraphPoint);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void StepSetsTheSampling() {
			var form = Open("X");
			try {
				int before = Samples(form).Length;
				Ui.Field<TextBox>(form, "AddPoint").Text = "0.5";
				Click(form, "button_Draw");
				Assert.Equal(0.5f, GraphComponent.AddPoint);
				// With step 0.5, sample 1 is X=0.5, which is 5 px from the origin at the default
				// scale: (126,121).
				Assert.Equal(new GraphPoint(new Point(126, 121), 0.5f, 0.5f), Samples(form)[1]);
				Assert.Equal(2 * before - 2, Samples(form).Length);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void StepThatIsNotAPositiveNumberLeavesThePlot() {
			var form = Open("X");
			try {
				var graph = Ui.Field<Graph>(form, "Graph");
				var plot = Ui.Field<ArrayList>(graph, "mGraphPointList");
				// Text that isn't a number, zero and a negative number are each rejected. AddPoint
				// stays 1 and the same list object remains, so no replot took place.
				foreach(var text in new[] { "abc", "0", "-1" }) {
					Ui.Field<TextBox>(form, "AddPoint").Text = text;
					Click(form, "button_Draw");
					Assert.Equal(1f, GraphComponent.AddPoint);
					Assert.Same(plot, Ui.Field<ArrayList>(graph, "mGraphPointList"));
				}
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void TrackBarZooms() {
			var form = Open("X");
			try {
				Ui.Field<TrackBar>(form, "Magnification").Value = 20;
				// AutoDraw starts on, so the zoom alone replots: X=1 moves 20 px from the origin.
				Assert.Equal(new Point(141, 106), Samples(form)[1].mDrawPoint);
				Assert.Equal(141, Ticks(form).Single(t => t.SignNumber == "1" && t.StartX == t.EndX).StartX);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void ArrowsAndDragMoveTheOrigin() {
			var form = Open("X");
			try {
				// Each arrow moves the origin 10 px against its name: left adds 10 to x, right
				// subtracts 10, up adds 10 to y and down subtracts 10.
				Click(form, "button_left");
				Assert.Equal(new Point(131, 126), GraphComponent.OriginPoint);
				Click(form, "button_right");
				Click(form, "button_right");
				Assert.Equal(new Point(111, 126), GraphComponent.OriginPoint);
				Click(form, "button_up");
				Assert.Equal(new Point(111, 136), GraphComponent.OriginPoint);
				Click(form, "button_down");
				Click(form, "button_down");
				Assert.Equal(new Point(111, 116), GraphComponent.OriginPoint);
				// Dragging from (50,60) to (80,40) shifts the origin by (+30,-20), from (111,116)
				// to (141,96), and the sample X=0 follows it.
				Ui.Raise(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 60, 0));
				Ui.Raise(form, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 80, 40, 0));
				Assert.Equal(new Point(141, 96), GraphComponent.OriginPoint);
				Assert.Equal(new Point(141, 96), Samples(form)[0].mDrawPoint);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void ShowCoordinatesLabelsEachSample() {
			var form = Open("X");
			try {
				// The sample (3,3) is drawn at (151,96); its label goes to the right of and below it.
				var label = new Rectangle(152, 97, 24, 8);
				// While coordinates are hidden the label area has no dark pixels, and toggling
				// ShowGraphPoint writes text there.
				Assert.Equal(0, Count(Picture(form), label, Dark));
				Toggle(form, "checkBox_ShowGraphPoint");
				Assert.NotEqual(0, Count(Picture(form), label, Dark));
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void AutoDrawOffWaitsAndOnRedrawsAtOnce() {
			var form = Open("X");
			try {
				// While AutoDraw is off, the move and the zoom are held back; turning it on again
				// applies both at once.
				Toggle(form, "checkBox_AutoDraw");
				Click(form, "button_left");
				Ui.Field<TrackBar>(form, "Magnification").Value = 20;
				Assert.Equal(new Point(121, 126), GraphComponent.OriginPoint);
				Assert.Equal(10, GraphComponent.Magnification);
				Toggle(form, "checkBox_AutoDraw");
				Assert.Equal(new Point(131, 126), GraphComponent.OriginPoint);
				Assert.Equal(20, GraphComponent.Magnification);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void NoLineJoinsTheTwoSweeps() {
			// The right sweep ends at (231,66); a line from there back to the origin would cross
			// x=176 near y=96, above the curve's y of about 111.
			var form = Open("X*X/20");
			try {
				// At X=11, X*X/20 is 6.05, which is 60 px above the origin, at y=66. At x=176
				// (X=5.5) the curve sits near y=111, so red above y=105 would mean a joining line.
				Assert.Equal(new Point(231, 66), Samples(form)[11].mDrawPoint);
				var picture = Picture(form);
				Assert.Equal(0, Count(picture, new Rectangle(176, 21, 1, 84), Red));
				Assert.NotEqual(0, Count(picture, new Rectangle(176, 105, 1, 12), Red));
			} finally {
				form.Close();
			}
		}
	}
}
