/*
 * Draws the X and Y axes as black lines spanning the shared drawing rectangle and crossing at the
 * shared origin point, each tagged with a small letter.
 */
using System;
using System.Drawing;

namespace Calcurator {
	public class Axis : GraphComponent {
		private SolidBrush mBrush		= new SolidBrush(Color.Black);
		private Font       mFont		= new Font(FontFamily.GenericMonospace,6);

		public Axis() {
			Pen = new Pen(Color.Black);
		}

		public override void Draw(Graphics g) {	// Ｘ、Ｙ軸の描画			
			// Ｘ軸
			g.DrawLine(Pen,DrawArea.X,OriginPoint.Y,DrawArea.X + DrawArea.Width,OriginPoint.Y);
			// The label sits 6 px in from the right edge and 8 px above the axis line.
			g.DrawString("X",mFont,mBrush,DrawArea.X + DrawArea.Width - 6,OriginPoint.Y - 8);

			// Ｙ軸
			g.DrawLine(Pen,OriginPoint.X,DrawArea.Y,OriginPoint.X,DrawArea.Y + DrawArea.Height);
			g.DrawString("Y",mFont,mBrush,OriginPoint.X + 2 ,DrawArea.Y);
		}

		public override void Run() {
			throw new Exception("The method or operation is not implemented.");
		}
	}
}
