/*
 * Drives each parameter editor as the PropertyGrid would, with Designer acting as both the
 * type-descriptor context and the editor service. The user's clicks are played inside the shown
 * dialog through its named buttons, list and grid cells. After the dialog closes, the tests check
 * its title and the set written back to the component, compared as text through Describe.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LANROREX.Components;
using Xunit;

public class ParameterEditorTests
{
	// What the designer's PropertyGrid hands an editor: the edited component, and a service that
	// shows the dialog modally; here the user's part is played once the dialog is shown.
	class Designer : ITypeDescriptorContext, IWindowsFormsEditorService
	{
		public object Instance { get; set; }
		/// <summary>
		/// Runs once the dialog is shown and must end by closing it with OK or Cancel, or
		/// ShowDialog never returns.
		/// </summary>
		public Action<Form> User;
		public string Title;

		public IContainer Container { get { return null; } }
		public PropertyDescriptor PropertyDescriptor { get { return null; } }
		public void OnComponentChanged() { }
		public bool OnComponentChanging() { return true; }
		/// <summary>
		/// Returning itself for the editor service is how EditValue's cast reaches this ShowDialog.
		/// </summary>
		public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
		public void CloseDropDown() { }
		public void DropDownControl(Control control) { }

		public DialogResult ShowDialog(Form dialog)
		{
			// The handler runs inside the modal loop, so the user's actions act on the live
			// dialog.
			dialog.Shown += delegate { Title = dialog.Text; User(dialog); };
			return dialog.ShowDialog();
		}

		public void Edit(string property)
		{
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(Instance)[property];
			UITypeEditor editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
			Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(this));
			// Writes EditValue's result back through the descriptor, as the PropertyGrid does with
			// an edited value.
			descriptor.SetValue(Instance, editor.EditValue(this, this, descriptor.GetValue(Instance)));
		}
	}

	static T Find<T>(Form dialog, string name) where T : Control
	{
		// Searches nested controls too; Single throws if the name matches no control or several.
		return (T)dialog.Controls.Find(name, true).Single();
	}

	static void Click(Form dialog, string button)
	{
		Find<Button>(dialog, button).PerformClick();
	}

	static void Select(Form dialog, int item)
	{
		ListView list = Find<ListView>(dialog, "lsvParams");
		// Focusing the list first moves focus off any open grid cell editor, whose Leave handler
		// then stores its text before the selection changes.
		list.Focus();
		list.Items[item].Selected = true;
	}

	// A click on the value cell of a grid row opens that cell's editor, as a user's click does.
	static Control ClickValueCell(Form dialog, int row)
	{
		Control grid = Find<Control>(dialog, "grdInfo");
		// x = 125 gives column 125 / 120 = 1, the value column. y = row * 20 + 5 lands inside the
		// wanted row; for example, row 6 gives y = 125, and 125 / 20 = 6. The editor this opens is
		// then the grid's only child control.
		typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 125, row * 20 + 5, 0) });
		return grid.Controls.Cast<Control>().Single();
	}

	static void Choose(ComboBox list, string item)
	{
		list.SelectedItem = item;
		// Setting SelectedItem from code raises no SelectionChangeCommitted, so the method is
		// invoked to store the item as a user's choice would.
		typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(list, new object[] { EventArgs.Empty });
	}

	static string Describe(ParametersInfo set)
	{
		// Each parameter becomes its fields joined by ',' and the parameters are joined by '|';
		// Value is left out.
		return string.Join("|", set.Cast<LANROREX.Components.ParameterInfo>().Select(i => string.Join(",", i.Name, i.Direction, i.Precision, i.Scale, i.Size, i.SqlDbType)));
	}

	[Fact]
	public void The_insert_editor_adds_removes_edits_and_moves_parameters_and_OK_stores_the_set()
	{
		dzz_ucc_Parameters p = new dzz_ucc_Parameters();
		Designer designer = new Designer { Instance = p };
		int gridRowsWithNoParameter = 0;
		bool deleteEnabledWithNoParameter = true;
		designer.User = dialog =>
		{
			Click(dialog, "btnAdd");
			Click(dialog, "btnDelete");
			// A count of 1 means that, with no parameter left, only the fixed header row remains.
			gridRowsWithNoParameter = Find<C1.Win.C1FlexGrid.C1FlexGrid>(dialog, "grdInfo").Rows.Count;
			deleteEnabledWithNoParameter = Find<Button>(dialog, "btnDelete").Enabled;
			Click(dialog, "btnAdd");
			Click(dialog, "btnAdd");
			Click(dialog, "btnAdd");
			Click(dialog, "btnDelete");
			Select(dialog, 0);
			ClickValueCell(dialog, 1).Text = "@Id";
			Select(dialog, 1);
			// Row 6 opens a drop-down. As the expected text shows, choosing Int also sets size 4,
			// and btnUp then moves this parameter above @Id.
			Choose((ComboBox)ClickValueCell(dialog, 6), "Int");
			Click(dialog, "btnUp");
			ClickValueCell(dialog, 3).Text = "5";
			Click(dialog, "btnOK");
		};

		designer.Edit("InsertParameters");

		Assert.Equal("입력 파라미터 지정", designer.Title);
		Assert.Equal(1, gridRowsWithNoParameter);
		Assert.False(deleteEnabledWithNoParameter);
		Assert.Equal("@Parameter1,Input,5,0,4,Int|@Id,Input,0,0,50,VarChar", Describe(p.InsertParameters));
	}

	[Fact]
	public void Cancel_leaves_the_set_as_it_was()
	{
		dzz_ucc_Parameters p = new dzz_ucc_Parameters();
		ParametersInfo set = ParametersTests.Set("@Id,Input,0,0,4,Int,", "@Name,Output,0,0,20,NVarChar,");
		p.DeleteParameters = set;
		Designer designer = new Designer { Instance = p };
		designer.User = dialog =>
		{
			Click(dialog, "btnAdd");
			Select(dialog, 0);
			ClickValueCell(dialog, 1).Text = "@Other";
			Click(dialog, "btnDelete");
			Click(dialog, "btnCancel");
		};

		designer.Edit("DeleteParameters");

		Assert.Equal("삭제 파라미터 지정", designer.Title);
		// Cancel hands back the very set the property held, untouched by the add, rename and
		// delete made in the dialog.
		Assert.Same(set, p.DeleteParameters);
		Assert.Equal("@Id,Input,0,0,4,Int|@Name,Output,0,0,20,NVarChar", Describe(p.DeleteParameters));
	}
}
