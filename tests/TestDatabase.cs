using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brarira.Data;
using Xunit;

/// <summary>
/// What the NavStation tests share: a database made from the program's createdb.sql as
/// Application.StartUp makes it, handed to Application as its data access; rows brought in as
/// Tools > Data > Import brings them; and answers to the dialogs that a call opens.
/// </summary>
internal static class TestDatabase
{
	public static Sql Create(string name)
	{
		string dir = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Sql sql = new Sql();
		Assert.True(sql.CreateDatabase(Path.Combine(dir, "NavStation.sdf")));
		// ExecuteFile reports its outcome in a message box, which is closed as it opens.
		Answering(CloseDataAccessMessages, () =>
			Assert.True(sql.ExecuteFile(Path.Combine(Path.GetDirectoryName(typeof(Ixrinex.NavStation.UI).Assembly.Location), "createdb.sql"))));
		typeof(Brarira.Framework.Application).GetField("_dataAccess", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, sql);
		return sql;
	}

	// Each row goes through Sql.ImportRow as a row of an imported XML DataSet; the first column is the key.
	public static void Import(Sql sql, string table, string columns, params object[][] rows)
	{
		DataTable dt = new DataTable(table);
		string[] names = columns.Split(',');
		for (int i = 0; i < names.Length; i++)
			dt.Columns.Add(names[i], rows[0][i].GetType());
		foreach (object[] row in rows)
			sql.ImportRow(dt, dt.Rows.Add(row), names[0]);
	}

	// Closes the message boxes in which Sql reports the outcome of a file it runs or imports.
	public static readonly Action<Form> CloseDataAccessMessages = form => { if (form.Text == "Data Access") form.Close(); };

	// The control under parent, at any depth, whose text is text.
	public static Control Find(Control parent, string text)
	{
		foreach (Control control in parent.Controls)
		{
			if (control.Text == text)
				return control;
			Control found = Find(control, text);
			if (found != null)
				return found;
		}
		return null;
	}

	// Presses the first button of a dialog that bears one of texts, or else closes the dialog.
	public static Action<Form> PressOrClose(params string[] texts)
	{
		return form =>
		{
			foreach (string text in texts)
			{
				Button button = Find(form, text) as Button;
				if (button != null)
				{
					button.PerformClick();
					return;
				}
			}
			form.Close();
		};
	}

	// Runs call while a timer answers each modal dialog it opens with answer.
	public static void Answering(Action<Form> answer, Action call)
	{
		Timer timer = new Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			foreach (Form form in new ArrayList(System.Windows.Forms.Application.OpenForms))
				if (form.Modal)
					answer(form);
		};
		timer.Start();
		try
		{
			call();
		}
		finally
		{
			timer.Dispose();
		}
	}
}
