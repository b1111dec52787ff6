/*
 * Turns an infix formula into a postfix token list using an operator stack and a priority table,
 * then evaluates that list for a given X with a stack of string operands. Convert fills the list
 * from the source text, and Execute converts on first use when the list is empty. The list can be
 * handed to another instance through the property or the second constructor, so one conversion
 * serves many evaluations. A failure in either step gives 0 instead of an exception.
 */
using System;
using System.Collections;

namespace Calcurator {
	// 数式を受け取りそれを計算する
	internal class Expression {
		// 中置記法で書かれた数式
		private string mSourceExpression		= string.Empty;
		// 何個もクラスを生成しないで使うときに使用する。
		public ArrayList ConvertedExpression {
			set {
				mConvertedExpression = value;
			}
			get {
				return mConvertedExpression;
			}
		}
		private ArrayList mConvertedExpression	= new ArrayList();
		/// <summary>
		/// Holds a priority for each character code. Characters that are not set stay at 0, and
		/// codes above 255 throw, which the catch in Convert turns into an empty result.
		/// </summary>
		private int[]	   mPriorityTable		= new int[256];

		public Expression(string Expression) {
			mSourceExpression = Expression;
			SetPriority();
		}
		public Expression(ArrayList ConvertedExpression) {
			mConvertedExpression = ConvertedExpression;
		}
		/// <summary>
		/// Operands rank above every operator (digits 6, letters 5), so a number or name waits on
		/// the stack only until the next operator pops it into the output. Parentheses rank lowest,
		/// so +, -, *, /, % and ^ never pop them.
		/// </summary>
		private void SetPriority() {
			mPriorityTable['('] = 1;
			mPriorityTable[')'] = 1;
			mPriorityTable['+'] = 2;
			mPriorityTable['-'] = 2;
			mPriorityTable['*'] = 3;
			mPriorityTable['/'] = 3;
			mPriorityTable['%'] = 4;
			mPriorityTable['^'] = 4;
			mPriorityTable['_'] = 1;
			for(int i = 0;i < 10;i++) {
				mPriorityTable[i.ToString().ToCharArray()[0]] = 6;
			}
			for(int i = (int)'A';i <= (int)'Z';i++) {
				mPriorityTable[i] = 5;
			}
			for(int i = (int)'a';i <= (int)'z';i++) {
				mPriorityTable[i] = 5;
			}
		}

		public void Convert() {						//逆ボーランド記法に変換する。
			if(mSourceExpression == "") return;
			
			int Count	= -1;
			Stack OpStack = new Stack();

			try {
				while(true) {
					Count++;
					if(!(Count < mSourceExpression.Length)) break;

					if(mSourceExpression[Count] != ' ') {
						if(mSourceExpression[Count] == '(') {
							OpStack.Push(mSourceExpression[Count].ToString());
						} else if(mSourceExpression[Count] == ')') {
							string Op;
							// A closing parenthesis with no matching opening one empties the
							// stack, and Pop then throws into the catch.
							while((Op = (string)OpStack.Pop()) != "(") {
								mConvertedExpression.Add(Op);
							}
						} else {
							int Priority = mPriorityTable[mSourceExpression[Count]];//新たに入る演算子の優先順位
							if(OpStack.Count != 0) {//要素があるなら比較する。
								// Pops while the incoming character ranks at or below the first
								// character of the top token, so equal ranks associate left. For
								// example, 8-3-2 becomes 8 3 - 2 -, which is 3, and 2^3^2 is
								// evaluated as (2^3)^2.
								while(mPriorityTable[mSourceExpression[Count]] <= mPriorityTable[((string)OpStack.Peek()).Substring(0,1).ToCharArray()[0]]) {
									mConvertedExpression.Add(OpStack.Pop());
									if(OpStack.Count == 0) break;
								}
							}
							//数の処理
							if(Char.IsNumber(mSourceExpression[Count])) {
								string tmp = "";
								while(true) {
									tmp += mSourceExpression[Count];
									// A number token runs on through digits, '.' and ',' so that
									// 3.5 stays one token; how it is read is left to double.Parse
									// in Execute.
									if(Count + 1 < mSourceExpression.Length && (Char.IsNumber(mSourceExpression[Count + 1]) || mSourceExpression[Count + 1] == '.' || mSourceExpression[Count + 1] == ',')) {
										Count++;
									} else {
										break;
									}
								}
								OpStack.Push(tmp);
							} else if(Char.IsLetter(mSourceExpression[Count])) {//アルファベットの処理
								string tmp = "";
								while(true) {
									tmp += mSourceExpression[Count];
									if(Count + 1 < mSourceExpression.Length && Char.IsLetter(mSourceExpression[Count + 1])) {
										Count++;
									} else {
										break;
									}
								}
								OpStack.Push(tmp);
							} else {
								OpStack.Push(mSourceExpression[Count].ToString());
							}
						}
					}
				}
			} catch {
				// A malformed formula clears the output, so it evaluates to 0 like any other failure.
				mConvertedExpression.Clear();
				return;
			}

			//残ったスタックを順番にキューに登録。
			while(OpStack.Count > 0) {
				mConvertedExpression.Add(OpStack.Pop());
			}
		}
		/// <summary>
		/// Walks the postfix list: tokens that start with a digit are operands, known words are
		/// functions or constants, and anything else is a binary operator whose right side is the
		/// top value. For example, 1 2 + X * with X=3 gives 9.
		/// </summary>
		public double Execute(double X) {
			if(mConvertedExpression.Count == 0) {
				if(mSourceExpression == string.Empty) return 0;
				Convert();
			}

			double   Value;	//計算途中の値
			double   a,b;

			try {
				Stack Operand = new Stack();//演算スタック

				foreach(String Op in mConvertedExpression) {
					if(Char.IsNumber(Op.Substring(0,1).ToCharArray()[0])) {
						Operand.Push(Op);
					} else if(Op.Trim() == "Minus") {
						Operand.Push((-double.Parse((string)Operand.Pop())).ToString());
					} else if(Op.Trim() == "Sin") {
						Operand.Push(Math.Sin(double.Parse((string)Operand.Pop())).ToString());
					} else if(Op.Trim() == "Cos") {
						Operand.Push(Math.Cos(double.Parse((string)Operand.Pop())).ToString());
					} else if(Op.Trim() == "Pi") {
						Operand.Push(Math.PI.ToString());
					} else if(Op.Trim() == "Random") {
						Random r = new Random(Environment.TickCount);
						// Random n gives a whole number from 0 to n-1, and n must parse as an
						// integer.
						Operand.Push(r.Next(0,int.Parse((string)Operand.Pop())).ToString());
					} else if(Op.Trim() == "Abs") {
						Operand.Push(Math.Abs(double.Parse((string)Operand.Pop())).ToString());
					} else if(Op.Trim() == "e") {
						Operand.Push(Math.E.ToString());
					} else if(Op.Trim() == "X") {
						Operand.Push(X.ToString());
					} else if(Op.Trim() == "Tan") {
						double Alpha = double.Parse((string)Operand.Pop());
						// Odd multiples of pi/2 are rejected; 0 and multiples of pi are not.
						if((Alpha % (Math.PI/2)) == 0 && (Alpha % Math.PI) != 0) throw new NotFiniteNumberException();//Tan90度を計算する場合に値の検査
						Operand.Push(Math.Tan(Alpha).ToString());
					} else if(Op.Trim() == "Log") {
						double Alpha = double.Parse((string)Operand.Pop());
						if(Alpha > 0) {
							Operand.Push(Math.Log(Alpha).ToString());
						} else {
							throw new NotFiniteNumberException();
						}
					} else if(Op.Trim() == "Root") {
						double Alpha = double.Parse((string)Operand.Pop());
						if(Alpha >= 0) {
							Operand.Push(Math.Sqrt(Alpha).ToString());
						} else {
							throw new NotFiniteNumberException();
						}
					} else {
						a = double.Parse((string)Operand.Pop());
						b = double.Parse((string)Operand.Pop());
						switch(Op) {
							case "+":
								Operand.Push((b+a).ToString());
								break;
							case "-":
								Operand.Push((b-a).ToString());
								break;
							case "*":
								Operand.Push((b*a).ToString());
								break;
							case "^":
								Operand.Push(Math.Pow(b,a).ToString());
								break;
							case "/":
								if(a == 0) throw new NotFiniteNumberException();//a=0の場合は
								Operand.Push((b/a).ToString());
								break;
							case "%":
								if(a == 0) throw new NotFiniteNumberException();//Modで0割りした場合はエラー
								Operand.Push((b%a).ToString());
								break;
						}
					}
				}

				// The result is the top of the stack. An empty stack, a parse failure or any
				// domain error ends in the catch and returns 0.
				Value = double.Parse((string)Operand.Pop());
			} catch {
				Value = 0;
			}
			return Value;
		}
	}
}
