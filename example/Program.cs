using System;
using System.Windows.Forms;
using LANROREX.Components;

// The designer's part: a PropertyGrid on a new dzz_ucc_Parameters, whose parameter sets open their
// editors from it. Each row's parameter values are the command-line arguments, in order, and null
// where none is left; when the window closes, the parameter document of all six sets is printed.
static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		dzz_ucc_Parameters parameters = new dzz_ucc_Parameters();
		parameters.SetParameter += (sender, e) =>
		{
			for(int i = 0; i < e.RowData.Parameters.Count; i++)
				e.RowData.Parameters[i].Value = i < args.Length ? args[i] : null;
		};

		Form form = new Form();
		form.Text = "dzz_ucc_Parameters";
		form.ClientSize = new System.Drawing.Size(400, 300);
		form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = parameters });
		Application.Run(form);

		Console.WriteLine(parameters.CreateParameters(true, true, true, true, true, true));
	}
}
