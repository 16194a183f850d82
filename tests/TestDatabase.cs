using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Brarira.Data;
using Xunit;

/// <summary>
/// What the NavStation tests share: a database made from the program's createdb.sql and handed to
/// Application as its data access, and rows brought in as Tools > Data > Import brings them.
/// </summary>
internal static class TestDatabase
{
	public static Sql Create(string name)
	{
		string dir = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Sql sql = new Sql();
		Assert.True(sql.CreateDatabase(Path.Combine(dir, "NavStation.sdf")));
		foreach (string batch in Regex.Split(File.ReadAllText("createdb.sql"), @"^GO\r?$", RegexOptions.Multiline))
			if (batch.Trim() != "")
				sql.ExecuteSQLNonQuery(batch);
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
}
