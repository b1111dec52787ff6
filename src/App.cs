using System.Windows.Forms;

namespace Calcurator {
	/// <summary>
	/// Application クラスの概要の説明です。
	/// </summary>
	public class App {
		/// <summary>
		/// Entry point; runs the main form's message loop until that form closes.
		/// </summary>
		static void Main() {
			// Application.Runメソッドを使用して実行
			Application.Run(new MainForm());
		}
	}
}
