/*
 * Base for the drawable graph parts. The static fields are shared by all of them and are set by
 * the form before Run and Draw.
 */
using System.Drawing;

namespace Calcurator {
	public abstract class GraphComponent {
		public const float			 DotPerXValue		= 10;	// Ｘ軸を１進ませるのに何ドット必要か。（デフォルト）　10ドットで１進む程度。X軸10/10目盛り;
		public static Rectangle		 DrawArea;					// グラフの描画をしてよいエリア
		public static Point			 OriginPoint;				// Ｘ軸とＹ軸が交わっている点のＸＹ座標

		public static float			 AddPoint;					// Ｘ地点を何こ進むごとにグラフ計算を行うかの増分値
		public static float			 Magnification;				// Ｘ値を何倍にするか?

		protected Pen	Pen				= null;

		public abstract void Draw(Graphics g);					// 描画する際に呼ばれる抽象メソッド
		public abstract void Run();								// 座標等を計算する際に呼ばれる抽象メソッド
	}
}
