using System;
using System.Reflection;
using System.Windows.Forms;

namespace welnelio.Tests
{
	/// <summary>Reaches a form's private controls and handlers as its own events do.</summary>
	public static class Ui
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public static T Get<T>(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, Any);
				if (field != null)
					return (T)field.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}

		public static object Call(object target, string name, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(name, Any);
			if (method == null)
				throw new MissingMethodException(target.GetType().Name, name);
			try
			{
				return method.Invoke(target, args.Length == 0 && method.GetParameters().Length == 2
					? new object[] { target, EventArgs.Empty } : args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>Shows the form as a mode window is shown: owned by a main window.</summary>
		/// <summary>Pumps the UI thread until the condition holds.</summary>
		public static bool Until(Func<bool> condition, int milliseconds)
		{
			for (int i = 0; i < milliseconds / 50 && !condition(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			return condition();
		}

		/// <summary>Once a visible window matches, runs act on it (on the UI thread).</summary>
		public static void OnWindow(Func<Form, bool> match, Action<Form> act)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form.Visible && match(form))
					{
						timer.Stop();
						act(form);
						return;
					}
			};
			timer.Start();
		}

		/// <summary>Answers the next Select NC Editor dialog with this editor path and OK.</summary>
		public static void ChooseEditor(string path)
		{
			OnWindow(f => f is frmSelectEditor, f =>
			{
				Get<TextBox>(f, "txtEditorPath").Text = path;
				Call(f, "btnOK_Click");
			});
		}

		/// <summary>The button that returns from a mode window.</summary>
		public static Button ReturnButton(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				Button button = control as Button ?? ReturnButton(control);
				if (button != null && button.Text == "Return")
					return button;
			}
			return null;
		}

		/// <summary>Chooses the path in the file dialog when it opens and presses Open.</summary>
		public static void ChooseFile(FileDialog dialog, string path)
		{
			OnWindow(f => f == Get<Form>(dialog, "form"), f =>
			{
				Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
				Get<Button>(dialog, "openSaveButton").PerformClick();
			});
		}

		/// <summary>Picks the folder in the next folder browser that opens and presses OK.</summary>
		public static void PickFolder(string path)
		{
			OnWindow(open => open.GetType().Name == "DialogForm", open =>
			{
				Get<FolderBrowserDialog>(open, "owner").SelectedPath = path;
				open.DialogResult = DialogResult.OK;
			});
		}

		public static Form Owner()
		{
			Form owner = new Form();
			owner.Icon = System.Drawing.SystemIcons.Application;
			return owner;
		}
	
		static Timer s_Answering;

		/// <summary>
		/// Answers the message boxes the code under test shows, in order, by pressing the button
		/// of each result; returns the list that collects their captions and texts. It stops the
		/// answering of the previous call, so an earlier test's OKs do not answer this one's boxes.
		/// </summary>
		public static System.Collections.Generic.List<string> AnswerBoxes(params DialogResult[] answers)
		{
			System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
			if (s_Answering != null)
				s_Answering.Stop();
			Timer timer = s_Answering = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.GetType().Name.IndexOf("MessageBox") < 0 || !form.Visible)
						continue;
					string text = form.Text;
					foreach (FieldInfo field in form.GetType().GetFields(Any))
						if (field.FieldType == typeof(string))
							text += "|" + field.GetValue(form);
					seen.Add(text);
					form.DialogResult = seen.Count <= answers.Length ? answers[seen.Count - 1] : DialogResult.OK;
					form.Close();
					break;
				}
			};
			timer.Start();
			return seen;
		}
	}
}
