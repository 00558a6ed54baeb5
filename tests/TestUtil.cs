// TestUtil: helpers shared by the tests: private members by reflection, and a timer that answers the modal windows a job opens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	static class TestUtil
	{
		const BindingFlags ALL = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		public static T get<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(name, ALL);
				if (fi != null)
					return (T)fi.GetValue(o);
			}
			return (T)o.GetType().GetProperty(name, ALL).GetValue(o);
		}

		public static void set(object o, string name, object value)
		{
			o.GetType().GetField(name, ALL).SetValue(o, value);
		}

		public static object call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, ALL).Invoke(o, args);
		}

		/// <summary>
		/// Types text into a cell as a user does (edit, leave the cell); returns the cell's error.
		/// </summary>
		public static string type(DataGridView g, string col, int row, string text)
		{
			g.CurrentCell = g[col, row];
			g.BeginEdit(true);
			g.EditingControl.Text = text;
			g.EndEdit();
			return g[col, row].ErrorText;
		}

		/// <summary>
		/// Runs job while a timer answers every modal window it opens: fill sees it first; then a
		/// message box gets its first button (OK/Yes), any other window its accept button, or it
		/// closes with OK. Returns what was shown: each message box's text, else the window's type name.
		/// </summary>
		public static List<string> answer(Action job, Action<Form> fill = null)
		{
			var shown = new List<string>();
			var done = new HashSet<Form>();
			using (var t = new Timer { Interval = 200 })
			{
				t.Tick += delegate
				{
					foreach (Form w in new ArrayList(Application.OpenForms))
					{
						if (!w.Visible || !w.Modal || done.Contains(w))
							continue;
						done.Add(w);
						if (fill != null)
							fill(w);
						FieldInfo text = w.GetType().GetField("msgbox_text", ALL);
						shown.Add(text != null ? (string)text.GetValue(w) : w.GetType().Name);
						if (text != null)
							get<Button[]>(w, "buttons")[0].PerformClick();
						else if (w.AcceptButton != null)
							w.AcceptButton.PerformClick();
						else
							w.DialogResult = DialogResult.OK;
					}
				};
				t.Start();
				job();
			}
			return shown;
		}
	}
}
