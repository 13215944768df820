// Stand-in for DevExpress's WPF GridControl (DevExpress.Xpf.Grid), which no package registry here
// serves and which, as a WPF control, does not run here. It holds only the ItemsSource that
// dzz_ucc_Parameters reads its rows from.
namespace DevExpress.Xpf.Grid
{
	public class GridControl
	{
		public object ItemsSource { get; set; }
	}
}
