/*
 * Samples a formula across the drawing rectangle and draws it as connected lines. Run evaluates
 * the converted formula at X steps of AddPoint going right from the origin, adds an empty break
 * point, then steps left from the origin. For each sample it stores the screen point and the Y
 * value rounded to a pixel. Draw joins consecutive samples, starts again after the break, and can
 * label each point with its coordinates.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Calcurator {
	public struct GraphPoint {
		public Point	mDrawPoint;
		public float	mGraphPointX;
		public float	mGraphPointY;

		/// <summary>
		/// The all-zero value marks a break in the point list; equality compares all three fields.
		/// </summary>
		public static readonly GraphPoint Empty = new GraphPoint();

		public GraphPoint(Point DrawPoint,float GraphPointX,float GraphPointY) {
			mDrawPoint		= DrawPoint;
			mGraphPointX	= GraphPointX;
			mGraphPointY	= GraphPointY;
		}

		public static bool operator != (GraphPoint left, GraphPoint right) {
			if(left.mGraphPointX != right.mGraphPointX
			|| left.mGraphPointY != right.mGraphPointY
			|| left.mDrawPoint != right.mDrawPoint) {
				return true;
			} else {
				return false;
			}
		}
		public static bool operator == (GraphPoint left, GraphPoint right) {
			if(left.mGraphPointX == right.mGraphPointX
			&& left.mGraphPointY == right.mGraphPointY
			&& left.mDrawPoint == right.mDrawPoint) {
				return true;
			} else {
				return false;
			}
		}
	}
	public class Graph : GraphComponent {
		private string		mExpression;
		private ArrayList   mConvertedExpression;
		private ArrayList	mGraphPointList	= null;
		private bool		mShowGraphPoint	= false;
		public bool		ShowGraphPoint {
			set {
				mShowGraphPoint = value;
			}
			get {
				return mShowGraphPoint;
			}
		}

		private SolidBrush		mBrush = new SolidBrush(Color.Black);
		private Font			mFont  = new Font(FontFamily.GenericMonospace, 6);


		public Graph(string Expression) {
			Pen						= new Pen(Color.Red);
			mExpression				= Expression;
			// The formula is converted once here, and Run hands the converted list to a new
			// Expression for each sample.
			Expression expression	= new Expression(Expression);
			expression.Convert();
			mConvertedExpression	= expression.ConvertedExpression;
		}

		public override void Draw(Graphics g) {	// グラフの描画";
			GraphPoint PreviouslyGraphPoint = GraphPoint.Empty;
			foreach(GraphPoint CurrentGraphPoint in mGraphPointList) {
				// An empty previous point means a run is starting, so nothing is joined to it.
				// After the break, this keeps the last point of the rightward sweep from being
				// linked to the first point of the leftward sweep.
				if(PreviouslyGraphPoint == GraphPoint.Empty) {//現在の値が最初の値の状態
					if(mShowGraphPoint && CurrentGraphPoint != GraphPoint.Empty) {//最初の値の座標を描画する（ブレークは除く）
						g.DrawString("("+CurrentGraphPoint.mGraphPointX+","+CurrentGraphPoint.mGraphPointY+")",mFont,mBrush,CurrentGraphPoint.mDrawPoint.X,CurrentGraphPoint.mDrawPoint.Y);
					}
					PreviouslyGraphPoint = CurrentGraphPoint;
				} else {//前回の値があるとき
					if(CurrentGraphPoint == GraphPoint.Empty) {//今回の値が入ってないとき
						PreviouslyGraphPoint = CurrentGraphPoint;
					}
					g.DrawLine(Pen,PreviouslyGraphPoint.mDrawPoint.X,PreviouslyGraphPoint.mDrawPoint.Y,CurrentGraphPoint.mDrawPoint.X,CurrentGraphPoint.mDrawPoint.Y);
					//座標を描画する。
					if(mShowGraphPoint) {
						g.DrawString("("+CurrentGraphPoint.mGraphPointX+","+CurrentGraphPoint.mGraphPointY+")",mFont,mBrush,CurrentGraphPoint.mDrawPoint.X,CurrentGraphPoint.mDrawPoint.Y);
					}
					PreviouslyGraphPoint = CurrentGraphPoint;
				}
			}
		}

		public override void Run() {
			mGraphPointList				= new ArrayList(); 
	
			float GraphPointX			= 0;
			float DrawPoint				= OriginPoint.X;

			// With AddPoint 1, Magnification 10, origin X 121 and a rectangle from 7 to 236, this
			// loop samples X 0 to 11 at pixels 121 to 231.
			while(DrawPoint <= DrawArea.X + DrawArea.Width) {
				// Y is scaled to pixels and truncated. For example, X*X at X=3 with Magnification
				// 10 gives 90 px, drawn 90 px above the origin and stored back as 9.
				int GraphPointY = (int)(new Expression(mConvertedExpression).Execute(GraphPointX) * Magnification);
				mGraphPointList.Add(new GraphPoint(new Point((int)DrawPoint,OriginPoint.Y - GraphPointY),GraphPointX,(float)GraphPointY / Magnification));
				GraphPointX			+= AddPoint;
				DrawPoint			+= AddPoint * Magnification;
			} 
			mGraphPointList.Add(GraphPoint.Empty);

			GraphPointX					= 0;
			DrawPoint					= OriginPoint.X;
			
			while(DrawPoint >= DrawArea.X) {
				int GraphPointY			= (int)(new Expression(mConvertedExpression).Execute(GraphPointX) * Magnification);
				mGraphPointList.Add(new GraphPoint(new Point((int)DrawPoint,OriginPoint.Y - GraphPointY),GraphPointX,(float)GraphPointY / Magnification));
				GraphPointX				-= AddPoint;
				DrawPoint				-= AddPoint * Magnification;
			}
		}
	}
}
