/*
 * Single-instance window that plots one formula. Run copies the step, magnification, drawing
 * rectangle, origin and point-label choice into the shared fields and the graph, recomputes Ruled
 * and Graph, and invalidates the window. Painting then draws the axes, Ruled and the curve in that
 * order. Setting and origin changes call Run only while automatic drawing is checked; otherwise
 * they wait for the Draw button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calcurator {
	/// <summary>
	/// GraphForm の概要の説明です。
	/// </summary>
	public partial class GraphForm : Form {
		private static GraphForm mInstance				= null;

		private System.Windows.Forms.Label		label_Magnification;
		private System.Windows.Forms.Label		label_Expression;
		private System.Windows.Forms.TextBox	AddPoint;
		private System.Windows.Forms.Panel		panel_Setting;
		private System.Windows.Forms.Button		button_Draw;
		private System.Windows.Forms.Label		label_AddPoint;
		private System.Windows.Forms.Panel		panel_DrawArea;
		private System.Windows.Forms.Button		button_right;
		private System.Windows.Forms.Button		button_left;
		private System.Windows.Forms.Button		button_down;
		private System.Windows.Forms.Button		button_up;
		private System.Windows.Forms.CheckBox	checkBox_AutoDraw;
		private System.Windows.Forms.CheckBox	checkBox_ShowGraphPoint;
		private System.Windows.Forms.TrackBar	Magnification; //倍率

		private Axis			Axis;
		private Ruled			Ruled;
		private Graph			Graph;

		private Point			mOriginPoint	= new Point(0,0);

		private string			Expression;

		private Point			LastMouseDownPoint;

		private GraphForm(string Expression) {
			InitializeComponent();
			this.Expression				= Expression;
			label_Expression.Text		+= Expression;
			Axis						= new Axis();
			Ruled						= new Ruled();
			Graph						= new Graph(Expression);
			// The axes cross at the centre of panel_DrawArea, the plotting rectangle.
			mOriginPoint				= new Point(panel_DrawArea.Left + panel_DrawArea.Width / 2,panel_DrawArea.Top + panel_DrawArea.Height / 2);
			// Run builds the lists that the first paint draws.
			Run();
		}

		protected override void Dispose(bool disposing) { 
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.Magnification = new System.Windows.Forms.TrackBar();
			this.label_Magnification = new System.Windows.Forms.Label();
			this.label_Expression = new System.Windows.Forms.Label();
			this.AddPoint = new System.Windows.Forms.TextBox();
			this.panel_Setting = new System.Windows.Forms.Panel();
			this.checkBox_ShowGraphPoint = new System.Windows.Forms.CheckBox();
			this.checkBox_AutoDraw = new System.Windows.Forms.CheckBox();
			this.button_down = new System.Windows.Forms.Button();
			this.button_up = new System.Windows.Forms.Button();
			this.button_right = new System.Windows.Forms.Button();
			this.button_left = new System.Windows.Forms.Button();
			this.label_AddPoint = new System.Windows.Forms.Label();
			this.button_Draw = new System.Windows.Forms.Button();
			this.panel_DrawArea = new System.Windows.Forms.Panel();
			// 
			// Magnification
			// 
			this.Magnification.Location = new System.Drawing.Point(37, 42);
			this.Magnification.Maximum = 100;
			this.Magnification.Minimum = 1;
			this.Magnification.Size = new System.Drawing.Size(136, 10);
			this.Magnification.Value = 10;
			this.Magnification.ValueChanged += new System.EventHandler(this.Magnification_ValueChanged);
			// 
			// label_Magnification
			// 
			this.label_Magnification.Location = new System.Drawing.Point(4, 36);
			this.label_Magnification.Size = new System.Drawing.Size(34, 16);
			this.label_Magnification.Text = "倍率";
			// 
			// label_Expression
			// 
			this.label_Expression.Location = new System.Drawing.Point(4, 0);
			this.label_Expression.Size = new System.Drawing.Size(179, 18);
			this.label_Expression.Text = "式：";
			// 
			// AddPoint
			// 
			this.AddPoint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.AddPoint.Location = new System.Drawing.Point(37, 14);
			this.AddPoint.Size = new System.Drawing.Size(38, 19);
			this.AddPoint.Text = "1.0";
			// 
			// panel_Setting
			// 
			this.panel_Setting.Controls.Add(this.checkBox_ShowGraphPoint);	//座標表示	
			this.panel_Setting.Controls.Add(this.checkBox_AutoDraw);		//自動描画	
			this.panel_Setting.Controls.Add(this.button_down);
			this.panel_Setting.Controls.Add(this.button_up);
			this.panel_Setting.Controls.Add(this.button_right);
			this.panel_Setting.Controls.Add(this.button_left);
			this.panel_Setting.Controls.Add(this.AddPoint);
			this.panel_Setting.Controls.Add(this.label_Magnification);
			this.panel_Setting.Controls.Add(this.Magnification);
			this.panel_Setting.Controls.Add(this.label_AddPoint);
			this.panel_Setting.Location = new System.Drawing.Point(0, 238);
			this.panel_Setting.Size = new System.Drawing.Size(240, 56);
			// 
			// checkBox_ShowGraphPoint
			// 
			this.checkBox_ShowGraphPoint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.checkBox_ShowGraphPoint.Location = new System.Drawing.Point(81, 24);
			this.checkBox_ShowGraphPoint.Size = new System.Drawing.Size(77, 20);
			this.checkBox_ShowGraphPoint.Text = "座標表示";
			this.checkBox_ShowGraphPoint.CheckStateChanged += new System.EventHandler(this.checkBox_ShowGraphPoint_CheckStateChanged);
			// 
			// checkBox_AutoDraw
			// 
			this.checkBox_AutoDraw.Checked = true;
			this.checkBox_AutoDraw.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_AutoDraw.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.checkBox_AutoDraw.Location = new System.Drawing.Point(81, 3);
			this.checkBox_AutoDraw.Size = new System.Drawing.Size(77, 20);
			this.checkBox_AutoDraw.Text = "自動描画";
			this.checkBox_AutoDraw.CheckStateChanged += new System.EventHandler(this.checkBox_AutoDraw_CheckStateChanged);
			// 
			// button_down
			// 
			this.button_down.Location = new System.Drawing.Point(191, 33);
			this.button_down.Size = new System.Drawing.Size(14, 20);
			this.button_down.Text = "↓";
			this.button_down.Click += new System.EventHandler(this.button_down_Click);
			// 
			// button_up
			// 
			this.button_up.Location = new System.Drawing.Point(191, 7);
			this.button_up.Size = new System.Drawing.Size(14, 20);
			this.button_up.Text = "↑";
			this.button_up.Click += new System.EventHandler(this.button_up_Click);
			// 
			// button_right
			// 
			this.button_right.Location = new System.Drawing.Point(211, 24);
			this.button_right.Size = new System.Drawing.Size(20, 14);
			this.button_right.Text = "→";
			this.button_right.Click += new System.EventHandler(this.button_right_Click);
			// 
			// button_left
			// 
			this.button_left.Location = new System.Drawing.Point(164, 23);
			this.button_left.Size = new System.Drawing.Size(20, 14);
			this.button_left.Text = "←";
			this.button_left.Click += new System.EventHandler(this.button_left_Click);
			// 
			// label_AddPoint
			// 
			this.label_AddPoint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label_AddPoint.Location = new System.Drawing.Point(6, 16);
			this.label_AddPoint.Size = new System.Drawing.Size(29, 18);
			this.label_AddPoint.Text = "増分";
			// 
			// button_Draw
			// 
			this.button_Draw.Location = new System.Drawing.Point(191, 0);
			this.button_Draw.Size = new System.Drawing.Size(49, 20);
			this.button_Draw.Text = "描画";
			this.button_Draw.Click += new System.EventHandler(this.button_Draw_Click);
			// 
			// panel_DrawArea
			// 
			this.panel_DrawArea.Location = new System.Drawing.Point(7, 21);
			this.panel_DrawArea.Size = new System.Drawing.Size(229, 211);
			this.panel_DrawArea.Visible = false;
			// 
			// GraphForm
			//
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.panel_Setting);
			this.Controls.Add(this.panel_DrawArea);
			this.Controls.Add(this.label_Expression);
			this.Controls.Add(this.button_Draw);
			this.MinimizeBox = false;
			this.Text   = "Graph";
			this.Paint += new PaintEventHandler(this.OnPaint);
			this.Closed += new System.EventHandler(this.GraphForm_Closed);
			this.MouseUp += new MouseEventHandler(this.GraphForm_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GraphForm_MouseDown);
		}

		//シングルトン
		public static GraphForm Instance(string Expression) {
			// An existing window is returned unchanged and keeps its first formula. Closing it
			// clears the instance, so the next call builds a window for the new formula.
			if(mInstance == null) {
				mInstance				= new GraphForm(Expression);//最初のインスタンス作成時は
			}
			return mInstance;
		}

		private void button_Draw_Click(object sender, EventArgs e) {
			Run();
		}
		private void OnPaint(object sender, PaintEventArgs e) {
			Draw();
		}

		private void Draw() {
			// This drawing order puts the curve on top of the axes and the Ruled output.
			Graphics g = CreateGraphics();
			g.Clear(this.BackColor);

			Axis.Draw(g);
			Ruled.Draw(g);
			Graph.Draw(g);

			g.Dispose();
		}
		private void Run() {
			// Stops before recomputing when the step is invalid and leaves the previous points in
			// place.
			if(!SetStaticInfo()) return;

			Ruled.Run();
			Graph.Run();

			Invalidate();
		}

		private bool SetStaticInfo() {
			float Value;
			// With a zero or negative step, the sampling loops in Graph.Run would never reach the
			// edges of the rectangle, so such a step is refused.
			if(!float.TryParse(AddPoint.Text,out Value) || Value <= 0) return false;
			GraphComponent.AddPoint				= Value;
			// The trackbar runs from 1 to 100, so Magnification is never zero when Graph divides
			// by it.
			GraphComponent.Magnification		= Magnification.Value;
			// panel_DrawArea is hidden and serves only to define the plotting rectangle.
			GraphComponent.DrawArea				= panel_DrawArea.Bounds;
			GraphComponent.OriginPoint			= mOriginPoint;
			Graph.ShowGraphPoint				= checkBox_ShowGraphPoint.Checked;
			return true;
		}

		private void button_left_Click(object sender, System.EventArgs e) {
			// Moves the origin 10 px right, which shifts the axes and the curve with it.
			mOriginPoint.X += 10;
			if(checkBox_AutoDraw.Checked) Run();
		}
		private void button_right_Click(object sender, System.EventArgs e) {
			mOriginPoint.X -= 10;
			if(checkBox_AutoDraw.Checked) Run();
		}
		private void button_up_Click(object sender, System.EventArgs e) {
			mOriginPoint.Y += 10;
			if(checkBox_AutoDraw.Checked) Run();
		}
		private void button_down_Click(object sender, System.EventArgs e) {
			mOriginPoint.Y -= 10;
			if(checkBox_AutoDraw.Checked) Run();
		}

		private void GraphForm_MouseDown(object sender, MouseEventArgs e) {
			LastMouseDownPoint		= new Point(e.X,e.Y);
		}
		private void GraphForm_MouseUp(object sender, MouseEventArgs e) {
			if(e.Button == MouseButtons.Left) {
				// Moves the origin by the drag distance. A press at (50,60) and release at (70,40)
				// shifts it 20 px right and 20 px up.
				mOriginPoint.X += e.X - LastMouseDownPoint.X;
				mOriginPoint.Y += e.Y - LastMouseDownPoint.Y;
				if (checkBox_AutoDraw.Checked) Run();
			}
		}
		private void Magnification_ValueChanged(object sender, System.EventArgs e) {
			if(checkBox_AutoDraw.Checked) Run();
		}
		private void GraphForm_Closed(object sender, System.EventArgs e) {
			mInstance				= null;
		}
		private void checkBox_ShowGraphPoint_CheckStateChanged(object sender, System.EventArgs e) {
			if(checkBox_AutoDraw.Checked) Run();
		}
		private void checkBox_AutoDraw_CheckStateChanged(object sender, System.EventArgs e) {
			if(checkBox_AutoDraw.Checked) Run();
		}
	}
}
