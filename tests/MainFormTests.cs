/*
 * Tests the main window through its private controls. App.Main is found by reflection and run, and
 * an Idle handler records the first open form and closes it so the call can return. Other tests
 * check the text the calculate button puts in the result label. They also check that the graph
 * button opens only one graph window for the current formula until that window closes, after which
 * a new window shows the new formula.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Calcurator.Tests {
	public class MainFormTests {
		static MainForm Open(string formula) {
			var form = new MainForm();
			form.Show();
			Ui.Field<TextBox>(form, "textBox_Expression").Text = formula;
			return form;
		}

		[Fact]
		public void MainOpensTheMainWindow() {
			Form seen = null;
			// Idle is raised once the message loop is running, so by then the main window is open
			// and can be recorded and closed.
			EventHandler close = (s, e) => { seen = Application.OpenForms[0]; seen.Close(); };
			Application.Idle += close;
			try {
				typeof(App).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
			} finally {
				Application.Idle -= close;
			}
			Assert.IsType<MainForm>(seen);
		}

		[Fact]
		public void CalculateShowsTheValueOfTheFormula() {
			var form = Open("1+2*3");
			try {
				Ui.Field<Button>(form, "button_Calculate").PerformClick();
				Assert.Equal("答：7", Ui.Field<Label>(form, "label_Result").Text);
			} finally {
				form.Close();
			}
		}

		[Fact]
		public void GraphButtonOpensOneGraphWindowUntilItCloses() {
			var form = Open("Sin(X)*3");
			var graph = Ui.Field<Button>(form, "button_Graph");
			try {
				graph.PerformClick();
				// A second click while the first graph window is still open must not add another
				// window.
				graph.PerformClick();
				var open = Application.OpenForms.OfType<GraphForm>().ToList();
				Assert.Single(open);
				Assert.True(open[0].Visible);
				Assert.Equal("式：Sin(X)*3", Ui.Field<Label>(open[0], "label_Expression").Text);
				open[0].Close();

				Ui.Field<TextBox>(form, "textBox_Expression").Text = "X";
				graph.PerformClick();
				var next = Application.OpenForms.OfType<GraphForm>().Single();
				// Once the first window is closed, a click makes a new window rather than reusing
				// the closed one.
				Assert.NotSame(open[0], next);
				Assert.Equal("式：X", Ui.Field<Label>(next, "label_Expression").Text);
				next.Close();
			} finally {
				form.Close();
			}
		}
	}
}
