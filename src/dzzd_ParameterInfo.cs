/*
 * Lets the user edit a list of SQL parameters, each with a name, direction, precision, scale, size
 * and SqlDbType. On load, the form takes one of the caller control's parameter collections, chosen
 * by ParameterType, and shows it as list view items. A two-column grid shows the selected item's
 * fields one per row, and grid edits are written back to that item's sub-items. Add, remove and
 * up/down buttons change the list. On an OK close, the list is turned back into a new
 * ParametersInfo, or null if the list is empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Drawing;

namespace LANROREX.Components
{
	/// <summary>
	/// dzzd_ParameterInfo에 대한 요약 설명입니다.
	/// </summary>
	public class dzzd_ParameterInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private C1.Win.C1FlexGrid.C1FlexGrid grdInfo;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListView lsvParams;
		/// <summary>
		/// Public, but the designer code sets it disabled and hidden, and label1 beside it is
		/// hidden too.
		/// </summary>
		public System.Windows.Forms.CheckBox chkUseDataTable;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds the collection being edited: assigned from the caller control in Load, then
		/// rebuilt or set to null when the dialog closes with OK.
		/// </summary>
		private ParametersInfo _Infos;
		private dzz_ucc_Parameters _CallerControl;
		private ParameterTypeEnum _ParameterType;

		/// <summary>
		/// Index of the list item that grid edits are written back to; only
		/// lsvParams_SelectedIndexChanged updates it.
		/// </summary>
		private int _CurrentSelectedLsvItemIndex=0;
		/// <summary>
		/// Set by the OK and Cancel handlers; Closing also checks DialogResult, so either signal
		/// triggers the rebuild.
		/// </summary>
		private bool _OKClick = false;

		/// <summary>
		/// ParametersInfo
		/// </summary>
		public ParametersInfo ParamInfos
		{
			get{return _Infos;}
			set{_Infos = value;}
		}

		/// <summary>
		/// Parameter를 입력할 Control
		/// </summary>
		public dzz_ucc_Parameters CallerControl
		{
			get{return _CallerControl;}
			set{_CallerControl = value;}
		}

		/// <summary>
		/// 설정값 타입(입력, 수정, 삭제, 사용자정의) 
		/// </summary>
		public ParameterTypeEnum ParameterType
		{
			get{return _ParameterType;}
			set{_ParameterType = value;}
		}

		/// <summary>
		/// Nothing is loaded here; Load reads CallerControl for every listed ParameterType value,
		/// so set both properties before showing the form.
		/// </summary>
		public dzzd_ParameterInfo()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form 디자이너에서 생성한 코드 

		/// <summary>
		/// The grid starts with only its header row (Rows.Count = 1), which DisplayListParamstoGrid
		/// takes as the cue to add the six title rows.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dzzd_ParameterInfo));
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grdInfo = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lsvParams = new System.Windows.Forms.ListView();
			this.chkUseDataTable = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grdInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(402, 365);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(101, 30);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "확인";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(510, 365);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 30);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "취소";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// grdInfo
			// 
			this.grdInfo.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.grdInfo.BackColor = System.Drawing.SystemColors.Window;
			this.grdInfo.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.grdInfo.Location = new System.Drawing.Point(348, 10);
			this.grdInfo.Name = "grdInfo";
			this.grdInfo.Rows.Count = 1;
			this.grdInfo.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.grdInfo.Size = new System.Drawing.Size(270, 285);
			this.grdInfo.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;" +
				"}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:High" +
				"light;ForeColor:HighlightText;}\tFrozen{BackColor:LightBlue;}\tEmptyArea{BackCol" +
				"or:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black" +
				";ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubto" +
				"tal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkD" +
				"ark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSub" +
				"total4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlD" +
				"arkDark;ForeColor:White;}\t");
			this.grdInfo.TabIndex = 3;
			this.grdInfo.Tree.LineColor = System.Drawing.Color.FromArgb(128, 128, 128);
			this.grdInfo.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("grdInfo.Tree.NodeImageCollapsed")));
			this.grdInfo.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("grdInfo.Tree.NodeImageExpanded")));
			this.grdInfo.ComboCloseUp += new C1.Win.C1FlexGrid.RowColEventHandler(this.grdInfo_ComboCloseUp);
			this.grdInfo.BeforeRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.grdInfo_BeforeRowColChange);
			this.grdInfo.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.grdInfo_AfterEdit);
			// 
			// btnUp
			// 
			this.btnUp.Font = new System.Drawing.Font("Gulim", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.btnUp.Location = new System.Drawing.Point(294, 10);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(41, 50);
			this.btnUp.TabIndex = 5;
			this.btnUp.Text = "↑";
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.Font = new System.Drawing.Font("Gulim", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.btnDown.Location = new System.Drawing.Point(294, 75);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(41, 55);
			this.btnDown.TabIndex = 6;
			this.btnDown.Text = "↓";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(10, 350);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(608, 4);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			// 
			// btnDelete
			// 
			this.btnDelete.Enabled = false;
			this.btnDelete.Location = new System.Drawing.Point(145, 310);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(100, 30);
			this.btnDelete.TabIndex = 9;
			this.btnDelete.Text = "제거";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(35, 310);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(99, 30);
			this.btnAdd.TabIndex = 8;
			this.btnAdd.Text = "추가";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lsvParams
			// 
			this.lsvParams.Font = new System.Drawing.Font("Gulim", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.lsvParams.FullRowSelect = true;
			this.lsvParams.Location = new System.Drawing.Point(10, 10);
			this.lsvParams.MultiSelect = false;
			this.lsvParams.Name = "lsvParams";
			this.lsvParams.Size = new System.Drawing.Size(272, 285);
			this.lsvParams.TabIndex = 10;
			this.lsvParams.UseCompatibleStateImageBehavior = false;
			this.lsvParams.View = System.Windows.Forms.View.List;
			this.lsvParams.SelectedIndexChanged += new System.EventHandler(this.lsvParams_SelectedIndexChanged);
			// 
			// chkUseDataTable
			// 
			this.chkUseDataTable.Enabled = false;
			this.chkUseDataTable.Location = new System.Drawing.Point(360, 314);
			this.chkUseDataTable.Name = "chkUseDataTable";
			this.chkUseDataTable.Size = new System.Drawing.Size(245, 21);
			this.chkUseDataTable.TabIndex = 11;
			this.chkUseDataTable.Text = "Value지정을 위해 DataTable사용";
			this.chkUseDataTable.Visible = false;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Info;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Font = new System.Drawing.Font("Gulim", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.label1.Location = new System.Drawing.Point(10, 361);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(374, 34);
			this.label1.TabIndex = 12;
			this.label1.Text = "Value지정을 위해 DataTable을 지정하시면 Parameter의 Value가 DataTable의 값들로 지정됩니다!";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label1.Visible = false;
			// 
			// dzzd_ParameterInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(628, 404);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chkUseDataTable);
			this.Controls.Add(this.lsvParams);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.grdInfo);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dzzd_ParameterInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Paramter형식 지정";
			this.Load += new System.EventHandler(this.dzzd_ParameterInfo_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.dzzd_ParameterInfo_Closing);
			((System.ComponentModel.ISupportInitialize)(this.grdInfo)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region 폼 로드 및 종료 이벤트
		private void dzzd_ParameterInfo_Load(object sender, System.EventArgs e)
		{
			this.Show();

			#region ListItem들 출력
			// A ParameterType value not listed below leaves ParamInfos and the caption unchanged.
			switch(ParameterType)
			{
				case ParameterTypeEnum.Select:
					this.Text = "조회 파라미터 지정";
					ParamInfos = this.CallerControl.SelectParameters;
					break;

				case ParameterTypeEnum.Insert:
					this.Text = "입력 파라미터 지정";
					ParamInfos = this.CallerControl.InsertParameters;
					break;

				case ParameterTypeEnum.Update:
					this.Text = "수정 파라미터 지정";
					ParamInfos = this.CallerControl.UpdateParameters;
					break;

				case ParameterTypeEnum.Delete:
					this.Text = "삭제 파라미터 지정";
					ParamInfos = this.CallerControl.DeleteParameters;
					break;

				case ParameterTypeEnum.Execute:
					this.Text = "실행 파라미터 지정";
					ParamInfos = this.CallerControl.ExecuteParameters;
					break;

				case ParameterTypeEnum.Custom:
					this.Text = "사용자정의 파라미터 지정";
					ParamInfos = this.CallerControl.CustomParameters;
					break;
			}
			#endregion

			DisplayParametersInfo();

			// Selecting the item raises SelectedIndexChanged, which records index 0, enables the
			// buttons and shows the item in the grid.
			if(this.lsvParams.Items.Count > 0)
			{
				this.lsvParams.Items[0].Selected = true;
				this.lsvParams.Select();
			}
		}
		

		private void dzzd_ParameterInfo_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Commits any open cell edit so AfterEdit copies it into the list item before the
			// items are read below.
			this.grdInfo.FinishEditing();

			try
			{
				// Mono closes the dialog as the OK button sets DialogResult, before btnOK_Click runs.
				if(_OKClick || this.DialogResult == DialogResult.OK)
				{
					if(this.lsvParams.Items.Count > 0)
					{
						// _Infos still refers to the object assigned in Load, so that object is
						// emptied before the field gets a fresh collection.
						if(_Infos != null)
							_Infos.Clear();

						_Infos = new ParametersInfo();

						// Each item becomes one comma-joined string with a trailing comma, for
						// example "@id,Input,0,0,4,Int," for name @id, Input, precision 0, scale
						// 0, size 4, Int.
						foreach(ListViewItem lsvItem in this.lsvParams.Items)
						{
							System.Text.StringBuilder lsvValueBuilder = new System.Text.StringBuilder();
							foreach(ListViewItem.ListViewSubItem subItem in lsvItem.SubItems)
							{
								lsvValueBuilder.Append(subItem.Text);
								lsvValueBuilder.Append(",");
							}
							_Infos.Add(lsvValueBuilder.ToString());
						}
					}
					else
					{
						// OK with an empty list leaves ParamInfos null rather than an empty
						// collection.
						if(_Infos != null)
						{
							_Infos.Clear();
							_Infos = null;
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Shows the error text, then lets the exception propagate out of the Closing
				// handler.
				MessageBox.Show(ex.Message);
				throw ex;
			}
		}
		#endregion

		#region 그리드및 리스트박스에 파라미터정보 출력
		/// <summary>
		/// 지정된 파라미터 정보를 리스트뷰에 출력
		/// </summary>
		private void DisplayParametersInfo()
		{
			// With a null or empty collection, the list view is left as it is and the grid keeps
			// only its header row.
			if(_Infos != null)
			{
				if(_Infos.Count > 0)
				{
					this.lsvParams.Items.Clear();
					foreach(ParameterInfo item in _Infos)
					{
						ListViewItem lsv = new ListViewItem(item.Name);
						// The sub-item order must match the grid title rows 2 to 6, because grid
						// row r shows and writes SubItems[r-1], and SubItems[0] is the item text,
						// that is, the name.
						string[] subItems = new string[]{
															item.Direction.ToString(),
															item.Precision.ToString(),
															item.Scale.ToString(),
															item.Size.ToString(),
															item.SqlDbType.ToString()
														};
						lsv.SubItems.AddRange(subItems);
						this.lsvParams.Items.Add(lsv);
					}

					DisplayListParamstoGrid(0);
				}
			}
		}

		/// <summary>
		/// 그리드에 타이틀 입력
		/// </summary>
		private void SetGridTitle()
		{
			// AddItem appends one row per call, so the labels land in rows 1 to 6 of column 0 in
			// the same order as the list item's sub-items.
			this.grdInfo.AddItem("ParameterName");
			this.grdInfo.AddItem("Direction");
			this.grdInfo.AddItem("Precision");
			this.grdInfo.AddItem("Scale");
			this.grdInfo.AddItem("Size");
			this.grdInfo.AddItem("SqlDbType");
		}

		/// <summary>
		/// 리스트목록에 파라미터 추가
		/// </summary>
		/// <param name="index">현재 리스트 카운트</param>
		private void AddParamtoList(int index)
		{
			// The name comes from the current count; with three items the new one is
			// "@Parameter3".
			ListViewItem lsvParam = new ListViewItem("@Parameter" + index.ToString());
			this.lsvParams.Items.Add(lsvParam);
		}

		/// <summary>
		/// 리스트목록에 파라미터 정보 추가
		/// </summary>
		/// <param name="index">현재 리스트 카운트</param>
		private void AddParamtoInfo(int index)
		{
			// Defaults are Input, precision 0, scale 0, size 50 and VarChar; the size matches what
			// ComboCloseUp sets for VarChar.
			string[] subs = new string[]{"Input", "0", "0", "50", "VarChar"};
			this.lsvParams.Items[index].SubItems.AddRange(subs);
		}

		/// <summary>
		/// 리스트목록의 파라미터 정보를 그리드에 반영
		/// </summary>
		/// <param name="index"></param>
		private void DisplayListParamstoGrid(int index)
		{
			// Only the header row remains on first use or after SelectedIndexChanged reset the
			// grid, so the title rows are added again here.
			if(this.grdInfo.Rows.Count == 1)
				SetGridTitle();

			GridEventEnabled(false);

			ListViewItem.ListViewSubItemCollection subs = this.lsvParams.Items[index].SubItems;
			
			int c=1;
			// Fills column 1 from row 1 downward, one row per sub-item; SubItems[0], the name,
			// goes to row 1.
			foreach(ListViewItem.ListViewSubItem sub in subs)
			{
				this.grdInfo.SetData(c, 1, sub.Text);
				c++;
			}
			GridEventEnabled(true);
		}

		/// <summary>
		/// 그리드 이벤트를 켜거나 끈다
		/// </summary>
		/// <param name="enabled"></param>
		private void GridEventEnabled(bool enabled)
		{
		}
		#endregion

		#region 리스트박스및 그리드 이벤트
		/// <summary>
		/// 리스트박스 아이템 변경으로 그리드 정보 호출
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lsvParams_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.grdInfo.FinishEditing(false);
			if(this.lsvParams.SelectedItems.Count > 0)
			{
				// Later AfterEdit calls write into this item until the selection changes again.
				_CurrentSelectedLsvItemIndex = this.lsvParams.SelectedItems[0].Index;

				btnDelete.Enabled = true;
				btnUp.Enabled = true;
				btnDown.Enabled = true;

				DisplayListParamstoGrid(_CurrentSelectedLsvItemIndex);
			}
			else
			{
				// Only when at most one item remains (none, once the last one is removed) and none is
				// selected is the grid reset to its header row and the buttons disabled.
				if(this.lsvParams.Items.Count <= 1)
				{
					this.grdInfo.Rows.Count = 1;
					btnDelete.Enabled = false;
					btnUp.Enabled = false;
					btnDown.Enabled = false;
				}
			}
		}

		/// <summary>
		/// 그리드에 에디트모드 돌입 전에 발생
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdInfo_BeforeRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			// ComboList and EditMask belong to the whole column, so both are reset on each move
			// within column 1. Row 2 gets a Direction drop-down, row 5 a mask of up to four
			// digits, row 6 a SqlDbType drop-down, and the other rows plain text.
			if(e.NewRange.c1 == 1)
			{
				switch(e.NewRange.r1)
				{
					case 1:
						this.grdInfo.Cols[1].ComboList = "";
						this.grdInfo.Cols[1].EditMask = null;
						break;

					case 2:
						this.grdInfo.Cols[1].EditMask = null;
						this.grdInfo.Cols[1].ComboList = "Input|Output|InputOutput|ReturnValue";
						break;

					case 3:
						this.grdInfo.Cols[1].ComboList = "";
						this.grdInfo.Cols[1].EditMask = null;
						break;

					case 4:
						this.grdInfo.Cols[1].ComboList = "";
						this.grdInfo.Cols[1].EditMask = null;
						break;

					case 5:
						this.grdInfo.Cols[1].ComboList = "";
						this.grdInfo.Cols[1].EditMask = "9999";
						break;

					case 6:
						this.grdInfo.Cols[1].EditMask = null;
						this.grdInfo.Cols[1].ComboList = "BigInt|Binary|Bit|Char|DateTime|Decimal|Float|Image|Int|Money|NChar|NText|NVarChar|Real|UniqueIdentifier|SmallDateTime|SmallInt|SmallMoney|Text|Timestamp|TinyInt|VarBinary|VarChar|Variant";
						break;
				}
			}
		}

		/// <summary>
		/// 데이터형식 지정에 대해 Size 값을 자동 변경되도록 하게..
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdInfo_ComboCloseUp(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Reacts only to the SqlDbType row and puts a default size in row 5. For example, Int
			// gives "4" and Decimal gives "9", while a type with no branch, such as NVarChar,
			// falls through to "50".
			if(e.Row == 6)
			{
				if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "VarChar")
					this.grdInfo.SetData(5, 1, "50");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "BigInt")
					this.grdInfo.SetData(5, 1, "8");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "Bit")
					this.grdInfo.SetData(5, 1, "1");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "DateTime")
					this.grdInfo.SetData(5, 1, "8");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "SmallDateTime")
					this.grdInfo.SetData(5, 1, "4");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "Decimal")
					this.grdInfo.SetData(5, 1, "9");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "Float")
					this.grdInfo.SetData(5, 1, "8");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "Int")
					this.grdInfo.SetData(5, 1, "4");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "Money")
					this.grdInfo.SetData(5, 1, "8");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "Real")
					this.grdInfo.SetData(5, 1, "4");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "SmallInt")
					this.grdInfo.SetData(5, 1, "2");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "SmallMoney")
					this.grdInfo.SetData(5, 1, "4");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "TinyInt")
					this.grdInfo.SetData(5, 1, "1");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "UniqueIdentifier")
					this.grdInfo.SetData(5, 1, "16");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "Text")
					this.grdInfo.SetData(5, 1, "256");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "Char")
					this.grdInfo.SetData(5, 1, "10");
				else if(this.grdInfo.GetData(e.Row, e.Col).ToString() == "UniqueIdentifier")
					this.grdInfo.SetData(5, 1, "16");
				else
					this.grdInfo.SetData(5, 1, "50");
				// SetData raises no AfterEdit, so the new size is handed to the list item here.
				grdInfo_AfterEdit(sender, new C1.Win.C1FlexGrid.RowColEventArgs(5, 1));
			}
		}

		/// <summary>
		/// 그리드에 입력이 변경된 후에 발생
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdInfo_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Maps grid row r to SubItems[r-1] of the current item. For example, an edit in row 5
			// updates the Size sub-item, and an edit in row 1 renames the list item.
			string data = (string)this.grdInfo.GetData(e.Row, e.Col);
			this.lsvParams.Items[this._CurrentSelectedLsvItemIndex].SubItems[e.Row-1].Text = data;
		}
		#endregion

		#region 추가 제거 및 리스트박스 아이템 순서변경 이벤트 예비
		/// <summary>
		/// 파라미터 목록 입력 버튼 클릭
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			GridEventEnabled(false);
			// The count before adding is the index the new item will take.
			int cnt = this.lsvParams.Items.Count;
			AddParamtoList(cnt);//파라미터 추가
			AddParamtoInfo(cnt); //파라미터정보 추가
			DisplayListParamstoGrid(cnt);//그리드에 출력
			GridEventEnabled(true);
			// Selecting the new item raises SelectedIndexChanged, which updates the current index
			// and enables the remove and move buttons.
			this.lsvParams.Items[cnt].Selected = true;
		}

		/// <summary>
		/// 파라미터 목록 제거 버튼 클릭
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(this.lsvParams.SelectedItems.Count > 0)
			{
				// _CurrentSelectedLsvItemIndex still holds the removed item's index. Removing
				// index 2 selects the item now at index 1; removing index 0 selects whatever moved
				// into index 0, if any item is left.
				this.lsvParams.SelectedItems[0].Remove();
				this.lsvParams.SelectedItems.Clear();

				if(_CurrentSelectedLsvItemIndex > 0)
					this.lsvParams.Items[_CurrentSelectedLsvItemIndex  - 1].Selected = true;
				else if(this.lsvParams.Items.Count > 0)
					this.lsvParams.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// 목록들중 선택된 파라미터 목록 한단계 올리기
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnUp_Click(object sender, System.EventArgs e)
		{
			// Only runs when an item other than the first is selected; the item is taken out and
			// put back one place higher, so index 2 becomes 1.
			if(this.lsvParams.SelectedItems.Count > 0 && this.lsvParams.SelectedItems[0].Index > 0 && this.lsvParams.Items.Count > 1)
			{
				int newIndex = this.lsvParams.SelectedItems[0].Index - 1;
				ListViewItem selectedItem = this.lsvParams.SelectedItems[0];
				this.lsvParams.SelectedItems[0].Remove();
				this.lsvParams.Items.Insert(newIndex, selectedItem);
			}
		}

		/// <summary>
		/// 목록들중 선택된 파라미터 목록 한단계 내리기
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
			// The mirror of btnUp_Click: the last item cannot move down, and index 1 becomes 2.
			if(this.lsvParams.SelectedItems.Count > 0 && this.lsvParams.SelectedItems[0].Index < this.lsvParams.Items.Count-1 && this.lsvParams.Items.Count > 1)
			{
				int newIndex = this.lsvParams.SelectedItems[0].Index + 1;
				ListViewItem selectedItem = this.lsvParams.SelectedItems[0];
				this.lsvParams.SelectedItems[0].Remove();
				this.lsvParams.Items.Insert(newIndex, selectedItem);
			}
		}
		#endregion

		#region 확인 취소 버튼 클릭
		/// <summary>
		/// 확인버튼 클릭후 OKClick 변수 지정 후 폼 종료됨
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult closes the dialog; Closing then reads this flag to decide
			// whether to rebuild _Infos.
			_OKClick = true;
		}

		/// <summary>
		/// 취소버튼 클릭 후 OKClick을 false로 하여 폼 종료됨
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// With the flag false and DialogResult Cancel, Closing leaves _Infos as it was loaded.
			_OKClick = false;
		}
		#endregion
	}
}
