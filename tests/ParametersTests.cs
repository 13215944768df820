/*
 * Checks the XML parameter document that dzz_ucc_Parameters builds from its sets. Values come from
 * the SetParameter handler alone or, per row, from a delimited string, a grid, a DataView or a
 * DataTable bound to a GridControl. The document is read back with GetOutParamValue. Set builds a
 * set from ParametersInfo.Add strings, NameAgeParameters gives the sets that most tests share, and
 * Rows flattens a section's rows for comparison.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using C1.Win.C1FlexGrid;
using DevExpress.Xpf.Grid;
using LANROREX.Components;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ParametersTests
{
	internal static ParametersInfo Set(params string[] infos)
	{
		ParametersInfo set = new ParametersInfo();
		foreach(string info in infos)
			set.Add(info);
		return set;
	}

	// Each Row of a section as its values joined by ',', the rows joined by '|'.
	static string Rows(string xml, string section)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);
		// A section that is missing, or has no Row, gives the empty string.
		return string.Join("|", doc.SelectNodes("ParametersInfo/" + section + "/Rows/Row").Cast<XmlNode>()
			.Select(row => string.Join(",", row.ChildNodes.Cast<XmlNode>().Select(v => v.InnerText))));
	}

	static dzz_ucc_Parameters NameAgeParameters()
	{
		dzz_ucc_Parameters p = new dzz_ucc_Parameters();
		// Insert and update take a name and an age; delete takes only a name.
		p.InsertParameters = Set("@Name,Input,0,0,50,VarChar,", "@Age,Input,0,0,4,Int,");
		p.DeleteParameters = Set("@Name,Input,0,0,50,VarChar,");
		p.UpdateParameters = Set("@Name,Input,0,0,50,VarChar,", "@Age,Input,0,0,4,Int,");
		return p;
	}

	[Fact]
	public void CreateParameters_writes_one_row_of_current_values_with_null_as_DBNULL_and_an_image_as_base64()
	{
		Bitmap bitmap = new Bitmap(3, 2);
		MemoryStream png = new MemoryStream();
		// The stream stays open because an Image read by Image.FromStream needs its stream for its
		// whole lifetime.
		bitmap.Save(png, ImageFormat.Png);
		dzz_ucc_Parameters p = new dzz_ucc_Parameters();
		p.SelectParameters = Set("@Name,Input,0,0,50,VarChar,", "@Memo,Output,18,2,10,Decimal,", "@Photo,Input,0,0,16,Image,");
		p.SetParameter += (sender, e) =>
		{
			e.RowData.Parameters[0].Value = "홍길동";
			e.RowData.Parameters[1].Value = null;
			e.RowData.Parameters[2].Value = Image.FromStream(png);
		};

		string xml = p.CreateParameters(true, false, false, false, false, false);

		// Only the first two definitions are compared as text; the written values are checked
		// through Rows below.
		Assert.StartsWith("<ParametersInfo><SelectParameters><Parameters><Parameter><ParameterName>@Name</ParameterName>"
			+ "<Direction>Input</Direction><Precision>0</Precision><Scale>0</Scale><Size>50</Size><SqlDbType>VarChar</SqlDbType></Parameter>"
			+ "<Parameter><ParameterName>@Memo</ParameterName><Direction>Output</Direction><Precision>18</Precision><Scale>2</Scale>"
			+ "<Size>10</Size><SqlDbType>Decimal</SqlDbType></Parameter>", xml);
		string[] values = Rows(xml, "SelectParameters").Split(',');
		// Null, here on an Output parameter, is written as DBNULL, and the image comes back from
		// base64 as a 3 by 2 bitmap.
		Assert.Equal(new[] { "홍길동", "DBNULL" }, values.Take(2));
		Assert.Equal(new Size(3, 2), Image.FromStream(new MemoryStream(Convert.FromBase64String(values[2]))).Size);
	}

	[Fact]
	public void CreateParameters_writes_the_chosen_sets_in_fixed_order_and_leaves_out_a_set_never_set()
	{
		dzz_ucc_Parameters p = new dzz_ucc_Parameters();
		p.ExecuteParameters = Set("@Id,InputOutput,0,0,4,Int,");
		p.InsertParameters = Set("@Id,Input,0,0,4,Int,");
		p.ExecuteParameters[0].Value = 7;
		// With no SetParameter handler, the value already held by the parameter is written.
		Assert.Equal("7", Rows(p.CreateParameters(false, false, false, false, true, false), "ExecuteParameters"));
		p.SetParameter += (sender, e) => e.RowData.Parameters[0].Value = e.RowData.RowState;

		// Select, delete and update are asked for but were never assigned, so only insert and
		// execute appear, in that order even though execute was assigned first. Each row holds its
		// set's RowState.
		string xml = p.CreateParameters(true, true, true, true, true, false);

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);
		Assert.Equal(new[] { "InsertParameters", "ExecuteParameters" }, doc.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
		Assert.Equal("Insert", Rows(xml, "InsertParameters"));
		Assert.Equal("Execute", Rows(xml, "ExecuteParameters"));
		// With no chosen set assigned, the root element is empty.
		Assert.Equal("<ParametersInfo />", p.CreateParameters(false, false, false, false, false, true));
	}

	[Fact]
	public void An_image_parameter_takes_bytes_as_base64_null_as_DBNULL_and_fails_on_any_other_value_naming_the_parameter()
	{
		dzz_ucc_Parameters p = new dzz_ucc_Parameters();
		p.CustomParameters = Set("@Id,Input,0,0,4,Int,", "@Photo,Input,0,0,16,Image,");
		object photo = new byte[] { 1, 2, 3 };
		p.SetParameter += (sender, e) => e.RowData.Parameters[1].Value = photo;

		// Bytes 01 02 03 encode to AQID, and @Id, never given a value, is written as DBNULL.
		Assert.Equal("DBNULL,AQID", Rows(p.CreateParameters(false, false, false, false, false, true), "CustomParameters"));
		photo = null;
		Assert.Equal("DBNULL,DBNULL", Rows(p.CreateParameters(false, false, false, false, false, true), "CustomParameters"));

		photo = "not an image";
		// The error for a string value is wrapped twice; the innermost message names the parameter
		// in parentheses.
		Exception error = Assert.Throws<Exception>(() => p.CreateParameters(false, false, false, false, false, true));
		Assert.Contains("(@Photo)", error.InnerException.InnerException.Message);
	}

	[Fact]
	public void CreateParametersFromString_picks_records_by_their_flag()
	{
		dzz_ucc_Parameters p = NameAgeParameters();
		// Each record is a flag followed by fields, every field closed by '|\t' and every record
		// by '|\r'. The U record is dropped because update is not chosen, and the D record yields
		// only its name.
		string text = "I|\t홍길동|\t30|\t|\rU|\t김철수|\t40|\t|\rI|\t이영희|\t25|\t|\rD|\t박민수|\t|\r";

		string xml = p.CreateParametersFromString(text, true, true, false);

		Assert.Equal("홍길동,30|이영희,25", Rows(xml, "InsertParameters"));
		Assert.Equal("박민수", Rows(xml, "DeleteParameters"));
		Assert.Equal("", Rows(xml, "UpdateParameters"));
	}

	[Fact]
	public void CreateParametersFromString_keeps_fields_and_records_only_up_to_their_last_separator()
	{
		dzz_ucc_Parameters p = NameAgeParameters();

		// The first record ends "30|\r" with no '|\t' after 30, so only the name is kept. The
		// second record has no closing '|\r' and is dropped.
		string xml = p.CreateParametersFromString("I|\t홍길동|\t30|\rI|\t이영희|\t25|\t", true, false, false);

		Assert.Equal("홍길동", Rows(xml, "InsertParameters"));
	}

	[Fact]
	public void CreateParametersFromGrid_picks_the_rows_flagged_in_column_0()
	{
		C1FlexGrid grid = new C1FlexGrid();
		// These become rows 1 to 3 after the fixed row 0, with the flag in column 0; the third row
		// has no age.
		grid.AddItem("I\t홍길동\t30");
		grid.AddItem("U\t김철수\t40");
		grid.AddItem("I\t이영희");
		dzz_ucc_Parameters p = NameAgeParameters();
		// With no handler, both insert rows are all DBNULL.
		Assert.Equal("DBNULL,DBNULL|DBNULL,DBNULL", Rows(p.CreateParametersFromGrid(grid, true, false, false), "InsertParameters"));
		p.SetParameter += (sender, e) =>
		{
			// RowIndex is the grid row, so columns 1 and 2 supply the name and the age.
			e.RowData.Parameters[0].Value = grid[e.RowData.RowIndex, 1];
			e.RowData.Parameters[1].Value = grid[e.RowData.RowIndex, 2];
		};

		string xml = p.CreateParametersFromGrid(grid, true, true, true);

		// Row 3's missing age reads as null and is written as DBNULL; no row is flagged D, so
		// delete is empty.
		Assert.Equal("홍길동,30|이영희,DBNULL", Rows(xml, "InsertParameters"));
		Assert.Equal("김철수,40", Rows(xml, "UpdateParameters"));
		Assert.Equal("", Rows(xml, "DeleteParameters"));
	}

	[Fact]
	public void CreateParametersFromXceedGrid_picks_rows_by_their_state_with_row_and_delete_indexes()
	{
		DataTable table = new DataTable();
		table.Columns.Add("Name");
		table.Columns.Add("Age", typeof(int));
		foreach(string name in new[] { "a", "b", "c", "d" })
			table.Rows.Add(name, 1);
		// After AcceptChanges, a and d are deleted, b is modified, c is unchanged and e is added.
		table.AcceptChanges();
		table.Rows[0].Delete();
		table.Rows[1]["Age"] = 2;
		table.Rows[3].Delete();
		table.Rows.Add("e", DBNull.Value);
		dzz_ucc_Parameters p = NameAgeParameters();
		Assert.Equal("DBNULL,DBNULL", Rows(p.CreateParametersFromXceedGrid(table.DefaultView, true, false, false), "InsertParameters"));
		p.SetParameter += (sender, e) =>
		{
			// A deleted row throws when its Current version is read, so its name is taken from
			// Original.
			DataRowVersion version = e.DataRow.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
			e.RowData.Parameters[0].Value = e.DataRow["Name", version] + "@" + e.RowData.RowIndex + "/" + e.RowData.DeleteRowIndex;
			if(e.RowData.Parameters.Count > 1)
				e.RowData.Parameters[1].Value = e.DataRow["Age"] == DBNull.Value ? null : e.DataRow["Age"];
		};

		string xml = p.CreateParametersFromXceedGrid(table.DefaultView, true, true, true);

		// RowIndex is the position in table.Rows, and DeleteRowIndex counts deleted rows in order,
		// so a gets 0 and d gets 1. Unchanged c is left out.
		Assert.Equal("e@4/0,DBNULL", Rows(xml, "InsertParameters"));
		Assert.Equal("a@0/0|d@3/1", Rows(xml, "DeleteParameters"));
		Assert.Equal("b@1/0,2", Rows(xml, "UpdateParameters"));
	}

	[Fact]
	public void CreateParametersFromGridNew_picks_the_rows_of_its_DataTable_by_dxg_flag()
	{
		DataTable table = new DataTable();
		table.Columns.Add("dxg_flag");
		table.Columns.Add("Name");
		table.Columns.Add("Age", typeof(int));
		// A row with no flag, such as row 0, is skipped, and RowIndex is the row's position in the
		// DataTable.
		table.Rows.Add(DBNull.Value, "a", 1);
		table.Rows.Add("I", "b", DBNull.Value);
		table.Rows.Add("U", "c", 3);
		table.Rows.Add("I", DBNull.Value, 4);
		dzz_ucc_Parameters p = NameAgeParameters();
		Assert.Equal("DBNULL,DBNULL|DBNULL,DBNULL", Rows(p.CreateParametersFromGridNew(new GridControl { ItemsSource = table }, true, false, false), "InsertParameters"));
		p.SetParameter += (sender, e) =>
		{
			e.RowData.Parameters[0].Value = e.DataRow["Name"] == DBNull.Value ? null : e.DataRow["Name"] + "@" + e.RowData.RowIndex;
			e.RowData.Parameters[1].Value = e.DataRow["Age"];
		};

		string xml = p.CreateParametersFromGridNew(new GridControl { ItemsSource = table }, true, false, true);

		// A null value and DBNull.Value are both written as DBNULL.
		Assert.Equal("b@1,DBNULL|DBNULL,4", Rows(xml, "InsertParameters"));
		Assert.Equal("c@2,3", Rows(xml, "UpdateParameters"));
	}

	[Fact]
	public void GetOutParamValue_reads_all_values_of_a_set_or_one_by_index_from_the_first_row()
	{
		dzz_ucc_Parameters p = NameAgeParameters();
		string xml = p.CreateParametersFromString("I|\ta|\t1|\t|\rI|\tb|\t2|\t|\r", true, false, false);

		// Without an index, every value of every row is returned in order; index 1 reads the first
		// row's second value.
		Assert.Equal(new[] { "a", "1", "b", "2" }, p.GetOutParamValue(xml, ParameterTypeEnum.Insert));
		Assert.Equal("1", p.GetOutParamValue(xml, ParameterTypeEnum.Insert, 1));
		// Update is defined but was not written, so it gives no values. An index into it throws,
		// as does reading Select, which holds no parameters.
		Assert.Empty(p.GetOutParamValue(xml, ParameterTypeEnum.Update));
		Assert.Throws<Exception>(() => p.GetOutParamValue(xml, ParameterTypeEnum.Update, 0));
		Assert.Throws<Exception>(() => p.GetOutParamValue(xml, ParameterTypeEnum.Select));
	}

	[Fact]
	public void Serialization_keeps_the_six_parameter_sets()
	{
		dzz_ucc_Parameters p = new dzz_ucc_Parameters();
		p.SelectParameters = Set("@S,Input,0,0,50,VarChar,");
		p.InsertParameters = Set("@I,Input,0,0,4,Int,");
		p.DeleteParameters = Set("@D,Input,0,0,8,BigInt,");
		p.UpdateParameters = Set("@U,Input,0,0,1,Bit,");
		p.ExecuteParameters = Set("@E,Output,10,2,9,Decimal,");
		p.CustomParameters = Set("@C,ReturnValue,0,0,16,UniqueIdentifier,", "@C2,Input,0,0,10,Char,");
		MemoryStream stream = new MemoryStream();
		BinaryFormatter formatter = new BinaryFormatter();

		// Round-trips the component through BinaryFormatter. Both documents are then built with an
		// empty handler, so only the set definitions can make them differ.
		formatter.Serialize(stream, p);
		stream.Position = 0;
		dzz_ucc_Parameters copy = (dzz_ucc_Parameters)formatter.Deserialize(stream);

		p.SetParameter += delegate { };
		copy.SetParameter += delegate { };
		Assert.Equal(p.CreateParameters(true, true, true, true, true, true), copy.CreateParameters(true, true, true, true, true, true));
	}

	[Fact]
	public void ParametersInfo_Add_refuses_a_direction_or_type_it_does_not_know()
	{
		ParametersInfo set = new ParametersInfo();

		// Enum.Parse rejects names that are not in ParameterDirection or SqlDbType, and the set
		// stays empty because Add parses before adding.
		Assert.Throws<ArgumentException>(() => set.Add("@A,Sideways,0,0,4,Int,"));
		Assert.Throws<ArgumentException>(() => set.Add("@A,Input,0,0,4,Integer,"));
		Assert.Empty(set);
	}
}
