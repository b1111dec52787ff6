using System.Reflection;
using System.Windows.Forms;

namespace Calcurator.Tests {
	// Reaches a form's private controls and parts, as its own handlers do.
	static class Ui {
		public static T Field<T>(object owner, string name) {
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}
		public static void Raise(Control control, string method, object args) {
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new[] { args });
			Application.DoEvents();
		}
	}
}
