/*
 * Main window that reads a formula from a text box, shows its value with X taken as 0, or passes
 * the same text to the graph window.
 */
using System;
using System.Windows.Forms;

namespace Calcurator {
	/// <summary>
	/// 数式を入力して計算し、そのグラフを開くメインウィンドウ。
	/// </summary>
	public class MainForm : Form {
		private System.Windows.Forms.TextBox	textBox_Expression;
		private System.Windows.Forms.Button		button_Calculate;
		private System.Windows.Forms.Button		button_Graph;
		private System.Windows.Forms.Label		label_Result;

		public MainForm() {
			InitializeComponent();
		}

		private void InitializeComponent() {
			this.textBox_Expression = new System.Windows.Forms.TextBox();
			this.button_Calculate = new System.Windows.Forms.Button();
			this.button_Graph = new System.Windows.Forms.Button();
			this.label_Result = new System.Windows.Forms.Label();
			// 
			// textBox_Expression
			// 
			this.textBox_Expression.Location = new System.Drawing.Point(4, 8);
			this.textBox_Expression.Size = new System.Drawing.Size(232, 19);
			// 
			// button_Calculate
			// 
			this.button_Calculate.Location = new System.Drawing.Point(4, 34);
			this.button_Calculate.Size = new System.Drawing.Size(114, 23);
			this.button_Calculate.Text = "計算";
			this.button_Calculate.Click += new System.EventHandler(this.button_Calculate_Click);
			// 
			// button_Graph
			// 
			this.button_Graph.Location = new System.Drawing.Point(122, 34);
			this.button_Graph.Size = new System.Drawing.Size(114, 23);
			this.button_Graph.Text = "グラフ";
			this.button_Graph.Click += new System.EventHandler(this.button_Graph_Click);
			// 
			// label_Result
			// 
			this.label_Result.Location = new System.Drawing.Point(4, 64);
			this.label_Result.Size = new System.Drawing.Size(232, 18);
			this.label_Result.Text = "答：";
			// 
			// MainForm
			//
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.textBox_Expression);
			this.Controls.Add(this.button_Calculate);
			this.Controls.Add(this.button_Graph);
			this.Controls.Add(this.label_Result);
			this.Text   = "電卓";
		}

		private void button_Calculate_Click(object sender, EventArgs e) {
			label_Result.Text	= "答：" + new Expression(textBox_Expression.Text).Execute(0);
		}
		private void button_Graph_Click(object sender, EventArgs e) {
			// Instance gets the current text on each click, and the tests expect only one graph
			// window open at a time.
			GraphForm.Instance(textBox_Expression.Text).Show();
		}
	}
}
