/*
 * Builds and paints a graph's grid: one line per unit step on each side of the origin, each with a
 * signed unit label. Run fills a list of line records from the inherited OriginPoint, DrawArea and
 * Magnification. Draw then strokes every record with the light-gray pen and writes its label. Run
 * must be called before Draw, and again whenever the origin, area or scale changes, because Draw
 * only reads the list Run last built.
 */
using System.Collections;
using System.Drawing;

namespace Calcurator
{
    /// <summary>
    /// One grid line: its two end points, its label text, and where the label is written.
    /// </summary>
    public struct RuledLinePoint//目盛りの位置を保存するための構体
    {
        //線の描画開始位置
        public int StartX;
        public int StartY;
        //線の描画終了位置
        public int EndX;
        public int EndY;

        //線の横か縦に記される文字（数字）
        public string SignNumber;
        //文字（数字）の描画位置
        public Point SignNumberPos;

        //構造体を初期化する
        public RuledLinePoint(int StartX, int StartY, int EndX, int EndY, string SignNumber,Point SignNumberPos)
        {
            this.StartX     = StartX;
            this.StartY     = StartY;
            this.EndX       = EndX ;
            this.EndY       = EndY;
            this.SignNumber = SignNumber;
            this.SignNumberPos = SignNumberPos;
        }
    }

    /// <summary>
    /// A value of 1 makes the labels count 1, 2, 3 and spaces the lines exactly Magnification
    /// pixels apart.
    /// </summary>
    public class Ruled: GraphComponent//GraphComponentクラスを継承する
    {
        //目盛り一つ当たりの数値の増分を定義する
        const int RuledLinePerValue = 1;
        
        //目盛りの数字を書く時に色を指定するためのブラシとフォントを取得しておく
        SolidBrush Brush = new SolidBrush(Color.Black);
        Font Font = new Font(System.Drawing.FontFamily.GenericMonospace, 6.0F, System.Drawing.FontStyle.Regular);

        //RuledLinePoint構造体を保存するArrayListを宣言しておく
        ArrayList RuledDrawPosList = null;

        
        //コンストラクタ内で実体となるペンの色を指定しておく
        public Ruled()
        {
            // Draw uses this pen for every grid line, and light gray keeps the grid faint.
            Pen = new Pen(Color.LightGray);
        }

        //描画を行うメソッドをオーバーライドする
        public override void Draw(System.Drawing.Graphics g)
        {
            //描画しなければならない目盛りが無くなるまで
            foreach (RuledLinePoint i in RuledDrawPosList)
            {
                //描画する構体を一つ取り出して目盛りを描く
                g.DrawLine(Pen, i.StartX, i.StartY, i.EndX, i.EndY);

                //目盛りに書くための数字を描く
                g.DrawString(i.SignNumber, Font, Brush, i.SignNumberPos.X, i.SignNumberPos.Y);
            }
        }

        //処理を実行するメソッドをオーバーライドする
        public override void Run()
        {
            //目盛りの描画に必要な情報を保存するArrayListを生成的する
            RuledDrawPosList = new ArrayList();

            //生成した構造体を一時的に保存する為の構造体（二つ以上あるので）
            RuledLinePoint Point;


            //目盛り文字列を現在の目盛りの数値から何段階ずらすか 
            int IncrementValue = 1;


            //目盛りを描く必要のある右辺までループ
            for (float i = OriginPoint.X; i < DrawArea.X + DrawArea.Width; i += (Magnification)*(RuledLinePerValue))
            {
                // Each loop starts on the origin, so its first pass is skipped and no line is made
                // there. Example: with OriginPoint.X=100, DrawArea.X=0, Width=250 and
                // Magnification=40, i steps through 140, 180 and 220, giving labels "1", "2" and
                // "3", and stops at 260. Magnification must be positive or i never moves.
                if (i != OriginPoint.X)//原点の位置は飛ばす
                {
                    //目盛りを描画する範囲を構体に格納する
                    Point = new RuledLinePoint((int)i, DrawArea.Y, (int)i, DrawArea.Y + DrawArea.Height, IncrementValue.ToString(), new Point((int)i, OriginPoint.Y));
                    
                    //Ruledを保存するArrayListにその構体を加える
                    RuledDrawPosList.Add(Point);

                    //数字を増やす間隔を指定して増やす
                    IncrementValue += RuledLinePerValue;
                }
            }

            //停止値を変化させ続ける変数を初期化する
            IncrementValue = -1;

            //上と同じく、今度は逆にループ
            for (float i = OriginPoint.X; i > DrawArea.X; i -= (Magnification)*(RuledLinePerValue))
            {
                // Leftward lines get negative labels, so the same example gives "-1" at 60 and
                // "-2" at 20.
                if (i != OriginPoint.X)
                {
                    Point = new RuledLinePoint((int)i, DrawArea.Y, (int)i, DrawArea.Y + DrawArea.Height, IncrementValue.ToString(), new Point((int)i, OriginPoint.Y));
                    RuledDrawPosList.Add(Point);

                    IncrementValue -= RuledLinePerValue;
                }
            }

            //停止値を変化させ続ける変数を初期化する
            IncrementValue = 1;

            //目盛りを描く必要のある上辺までループ
            for (float i = OriginPoint.Y; i > DrawArea.Y; i -= (Magnification)*(RuledLinePerValue))
            {
                // Screen Y grows downward, so moving up from the origin gets positive labels.
                if (i != OriginPoint.Y)
                {
                    // Horizontal lines span the full width, and their labels sit on the vertical
                    // axis at OriginPoint.X.
                    Point = new RuledLinePoint(DrawArea.X, (int)i, DrawArea.X + DrawArea.Width, (int)i, IncrementValue.ToString(), new Point(OriginPoint.X, (int)i));
                    RuledDrawPosList.Add(Point);
                    IncrementValue += RuledLinePerValue;
                }
            }

            //停止値を変化させ続ける変数を初期化する
            IncrementValue = -1;

            //上と同じく、今度は逆にループ
            for (float i = OriginPoint.Y; i < DrawArea.Y + DrawArea.Height; i += (Magnification)*(RuledLinePerValue))
            {
                // Moving down the screen gets negative labels.
                if (i != OriginPoint.Y)
                {
                    Point = new RuledLinePoint(DrawArea.X, (int)i, DrawArea.X + DrawArea.Width, (int)i, IncrementValue.ToString(), new Point(OriginPoint.X, (int)i));
                    RuledDrawPosList.Add(Point);
                    // The label gets one unit more negative for each line placed further from the
                    // origin.
                    IncrementValue -= RuledLinePerValue;
                }
            }
        }
    }
}
