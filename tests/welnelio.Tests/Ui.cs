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
		public static Form Owner()
		{
			Form owner = new Form();
			owner.Icon = System.Drawing.SystemIcons.Application;
			return owner;
		}
	
		static Timer s_Answerer;

		/// <summary>
		/// Answers the message boxes the code under test shows, in order, by pressing the button
		/// of each result; returns the list that collects their captions and texts.
		/// </summary>
		public static System.Collections.Generic.List<string> AnswerBoxes(params DialogResult[] answers)
		{
			System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
			// A timer left from an earlier call would take this call's boxes.
			if (s_Answerer != null)
				s_Answerer.Dispose();
			Timer timer = s_Answerer = new Timer();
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
