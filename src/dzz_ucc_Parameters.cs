/*
 * Builds XML parameter documents from six ParametersInfo definition lists (Select, Insert, Delete,
 * Update, Execute, Custom) and reads values back out of such documents. Each public Create method
 * assigns the shared writer field and opens a ParametersInfo root. For each requested kind it then
 * calls a per-source helper, which writes a section holding the Parameter definitions followed by
 * a Rows block of Value elements in the same order. Row values come either from a delimited string
 * or from each ParameterInfo.Value after SetParameter handlers have run: once per flagged row of a
 * C1FlexGrid, per matching row of the DataTable behind a DataView or DevExpress grid, or once when
 * there is no row source. GetOutParamValue parses such text with XmlDocument and returns Value
 * texts by kind, and only the six lists are carried through ISerializable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace LANROREX.Components
{
	// file name : dzz_ucc_Parameters.cs
	// description : Parameters CreateClass
	[Serializable()]
	[DefaultEvent("SetParameter")]
	public class dzz_ucc_Parameters: System.ComponentModel.ISupportInitialize, System.Runtime.Serialization.ISerializable
	{
		#region 변수 선언
		/// <summary>
		/// Appended after a method tag such as "[CreateParameters" in each exception thrown here.
		/// Every wrapping layer adds its own tag, so walking the InnerException chain names each
		/// method the failure passed through.
		/// </summary>
		private const  string ucME               = "@GARTAREX.Components.dzz_ucc_Parameters]";
		private const  string ME                 = "@GARTAREX.Components.dzz_ucp_Control]";

		/// <summary>
		/// One definition list per command kind. A null list makes the matching Write helper leave
		/// that kind's section out of the XML entirely, even when its flag is true.
		/// </summary>
		private ParametersInfo _SelectParametersInfo;
		private ParametersInfo _InsertParametersInfo;
		private ParametersInfo _DeleteParametersInfo;
		private ParametersInfo _UpdateParametersInfo;
		private ParametersInfo _ExecuteParametersInfo;
		private ParametersInfo _CustomParametersInfo;
		#endregion

		#region 컴포넌트 디자이너에서 생성한 변수
		/// <summary>
		/// Shared by all Write helpers, which write through whichever writer the last Create call
		/// assigned. Those helpers therefore only produce output while a Create method is running,
		/// and one Create call must finish before another starts on the same instance.
		/// </summary>
		private System.Xml.XmlTextWriter writer;
        
		/// <summary>
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region	Component 초기화 Section
		public dzz_ucc_Parameters(System.ComponentModel.IContainer container)
		{
			InitializeComponent();
		}

		public dzz_ucc_Parameters()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Restores the six lists under the same keys that GetObjectData adds; keys are looked up
		/// by name, so only the names, not the order, must match. Field initializers still run, so
		/// IsOpened, ShowParameterbeforeSubmit and DeleteConfirm come back false, and components
		/// stays null because InitializeComponent is not called.
		/// </summary>
		public dzz_ucc_Parameters(SerializationInfo info, StreamingContext context):base()
		{
            _SelectParametersInfo = (ParametersInfo)info.GetValue("_SelectParametersInfo", typeof(ParametersInfo));
            _InsertParametersInfo = (ParametersInfo)info.GetValue("_InsertParametersInfo", typeof(ParametersInfo));
            _UpdateParametersInfo = (ParametersInfo)info.GetValue("_UpdateParametersInfo", typeof(ParametersInfo));
            _DeleteParametersInfo = (ParametersInfo)info.GetValue("_DeleteParametersInfo", typeof(ParametersInfo));
            _ExecuteParametersInfo = (ParametersInfo)info.GetValue("_ExecuteParametersInfo", typeof(ParametersInfo));
            _CustomParametersInfo = (ParametersInfo)info.GetValue("_CustomParametersInfo", typeof(ParametersInfo));
		}

		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용은 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region data properties
		private bool _IsOpened = false;
		[Category("_GARTAREX.Data")]
		[Browsable(false)]
		public bool IsOpened
		{
			get{ return _IsOpened; }
			set{ _IsOpened = value; }
		}
		#endregion

		#region parameter properties
		/// <summary>
		/// Each of the six list properties stores and returns the reference as given. The Create
		/// methods later read that same object, so items changed after assignment appear in the XML
		/// produced afterwards.
		/// </summary>
		[Category("_GARTAREX.Parameters")]
		[Browsable(true)]
		[Description("")]
		[Editor(typeof(SelectParameterEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ParametersInfo SelectParameters 
		{
			get{ return _SelectParametersInfo; }
			set{ _SelectParametersInfo = value; }
		}

		[Category("_GARTAREX.Parameters")]
		[Browsable(true)]
		[Description("")]
		[Editor(typeof(InsertParameterEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ParametersInfo InsertParameters 
		{
			get{ return _InsertParametersInfo; }
			set{ _InsertParametersInfo = value; }
		}

		[Category("_GARTAREX.Parameters")]
		[Browsable(true)]
		[Description("")]
		[Editor(typeof(DeleteParameterEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ParametersInfo DeleteParameters 
		{
			get{ return _DeleteParametersInfo; }
			set{ _DeleteParametersInfo = value; }
		}

		[Category("_GARTAREX.Parameters")]
		[Browsable(true)]
		[Description("")]
		[Editor(typeof(UpdateParameterEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ParametersInfo UpdateParameters 
		{
			get{ return _UpdateParametersInfo; }
			set{ _UpdateParametersInfo = value; }
		}

		[Category("_GARTAREX.Parameters")]
		[Browsable(true)]
		[Description("")]
		[Editor(typeof(ExecuteParameterEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ParametersInfo ExecuteParameters 
		{
			get{ return _ExecuteParametersInfo; }
			set{ _ExecuteParametersInfo = value; }
		}

		[Category("_GARTAREX.Parameters")]
		[Browsable(true)]
		[Description("")]
		[Editor(typeof(CustomParameterEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ParametersInfo CustomParameters 
		{
			get{ return _CustomParametersInfo; }
			set{ _CustomParametersInfo = value; }
		}
		#endregion

		#region Action
		private bool _ShowParameterbeforeSubmit = false;
		[System.ComponentModel.Browsable(true)]
		[Category("_GARTAREX.Action")]
		[System.ComponentModel.Description("파라미터를 전송하기 전에 메시지 창으로 파라미터 조회 여부")]
		[DefaultValue(false)]
		public bool ShowParameterbeforeSubmit
		{
			get{return _ShowParameterbeforeSubmit;}
			set{_ShowParameterbeforeSubmit = value;}
		}

		private bool _DeleteConfirm = false;
		[DefaultValue(false)]
		[Category("_GARTAREX.Action")]
		public bool DeleteConfirm
		{
			get{return _DeleteConfirm;}
			set{_DeleteConfirm = value;}
		}
		#endregion

		#region ISupportInitialize 멤버

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		#endregion

		#region ISerializable 멤버
		/// <summary>
		/// Adds only the six lists; every other property is left out of the serialized data.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,   System.Runtime.Serialization.StreamingContext context)
		{
            info.AddValue("_SelectParametersInfo", _SelectParametersInfo);
            info.AddValue("_InsertParametersInfo", _InsertParametersInfo);
            info.AddValue("_UpdateParametersInfo", _UpdateParametersInfo);
            info.AddValue("_DeleteParametersInfo", _DeleteParametersInfo);
            info.AddValue("_ExecuteParametersInfo", _ExecuteParametersInfo);
            info.AddValue("_CustomParametersInfo", _CustomParametersInfo);
		}

        #endregion

		#region events

		/// <summary>
		/// The row writers invoke this field directly, once before each Row they write. Handlers
		/// are expected to fill ParameterInfo.Value on the list passed in e.RowData.Parameters,
		/// because the writers read Value immediately after the call.
		/// </summary>
		private event SetParameterEventHandler _SetParameter;
		[Category("_GARTAREX")]
		[Description("パラメータで指定される前にDataRowの値を指定できるイベント")]
		public event SetParameterEventHandler SetParameter
		{
			add{this._SetParameter += value;}
			remove{this._SetParameter -= value;}
		}
		#endregion

		#region	function
		/// <summary>
		/// Writes one section per true flag, always in the order Select, Insert, Delete, Update,
		/// Execute, Custom. For example, bInsert and bUpdate both true with both lists set gives a
		/// root holding InsertParameters and then UpdateParameters. No XML declaration is written,
		/// and the result is the text of sb collected by the StringWriter.
		/// </summary>
		public string CreateParameters(bool bSelect, bool bInsert, bool bDelete, bool bUpdate, bool bExecute, bool bCustom)
		{
            StringBuilder sb = new StringBuilder("");
			StringWriter sw = new StringWriter(sb);
            writer = new XmlTextWriter(sw);
			
			try
			{
 				// The root is written before any section, so a call with every flag false, or
 				// every list null, still returns an empty ParametersInfo element.
 				writer.WriteStartElement("ParametersInfo");
				
				if(bSelect) WriteXmlParameters(ParameterTypeEnum.Select);				
				if(bInsert) WriteXmlParameters(ParameterTypeEnum.Insert);				
				if(bDelete) WriteXmlParameters(ParameterTypeEnum.Delete);				
				if(bUpdate) WriteXmlParameters(ParameterTypeEnum.Update);				
				if(bExecute) WriteXmlParameters(ParameterTypeEnum.Execute);				
				if(bCustom) WriteXmlParameters(ParameterTypeEnum.Custom);				
				
 				writer.WriteEndElement();

				return sb.ToString();
			}
			catch(Exception e)
			{
                // Any failure below surfaces here wrapped once more; the finally still closes the
                // writer.
                throw new Exception("[CreateParameters" + ucME, e);
			}
			finally
			{
                writer.Close();
			}
		}

		/// <summary>
		/// Maps the kind to its tag and list, then writes the definitions followed by the values
		/// under that tag. Both are written in the list's own order, so the n-th Value of a Row
		/// belongs to the n-th Parameter.
		/// </summary>
		private void WriteXmlParameters(ParameterTypeEnum pType)
		{
			try
			{
			    string tagName = "";
                // The empty list created here is replaced in every branch below by the stored
                // field, which may be null.
                ParametersInfo pinfo = new ParametersInfo();
			    
			    if(pType == ParameterTypeEnum.Select)
			    {
                    tagName = "SelectParameters";
				    pinfo = this._SelectParametersInfo; 
			    }
			    else if(pType == ParameterTypeEnum.Insert)
			    {
                    tagName = "InsertParameters";
                    pinfo = this._InsertParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Delete)
			    {
                    tagName = "DeleteParameters";
                    pinfo = this._DeleteParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Update)
			    {
                    tagName = "UpdateParameters";
                    pinfo = this._UpdateParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Execute)
			    {
                    tagName = "ExecuteParameters";
                    pinfo = this._ExecuteParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Custom)
			    {
                    tagName = "CustomParameters";
                    pinfo = this._CustomParametersInfo;
			    }
			    
			    // A null list writes nothing, not even an empty tag.
			    if(pinfo != null)
			    {
    				writer.WriteStartElement(tagName);
	
	    			WriteXmlParameterInfo(pinfo);
	    			WriteXmlRows(pinfo, pType);
				
				    writer.WriteEndElement();
                }			    
			}
			catch(Exception e)
			{
                throw new Exception("[WriteXmlParameters" + ucME, e);
			}
		}

		/// <summary>
		/// Writes one Parameter element per item in enumeration order. Every field is written as
		/// text through ToString, so enum values such as SqlDbType appear by name, e.g. a VarChar
		/// parameter of size 50 writes Size 50 and SqlDbType VarChar.
		/// </summary>
		private void WriteXmlParameterInfo(ParametersInfo paramsInfo)
		{
			try
			{
				writer.WriteStartElement("Parameters");
				
				foreach(ParameterInfo pInfo in paramsInfo)
				{
					writer.WriteStartElement("Parameter");
					
					writer.WriteElementString("ParameterName", pInfo.Name);
					writer.WriteElementString("Direction", pInfo.Direction.ToString());
					writer.WriteElementString("Precision", pInfo.Precision.ToString());
					writer.WriteElementString("Scale", pInfo.Scale.ToString());
					writer.WriteElementString("Size", pInfo.Size.ToString());
					writer.WriteElementString("SqlDbType", pInfo.SqlDbType.ToString());
					
					writer.WriteEndElement();
				}
				
				writer.WriteEndElement();
			}
			catch(Exception e)
			{				
                throw new Exception("[WriteXmlParameterInfo" + ucME, e);
			}        
		}

		/// <summary>
		/// Writes exactly one Row with no row source: every value is ParameterInfo.Value as it
		/// stands after the SetParameter handlers return. The event args carry the kind and the
		/// list only; RowIndex and DataRow are not set here.
		/// </summary>
		private void WriteXmlRows(ParametersInfo pInfo, ParameterTypeEnum pType)
		{
			// Stays -1 until the first value is attempted, so an earlier failure is reported
			// without a parameter name. After that it indexes the parameter being written, and the
			// catch puts that parameter's name into the message.
			int currentIndex=-1;
			
			try
			{
				SetParameterEventArgs e = new SetParameterEventArgs();
				e.RowData = new RowData();
				e.RowData.RowState = pType;
                e.RowData.Parameters = pInfo;
                
				// Rows is opened before the handler is raised, and Row is opened after it returns.
				writer.WriteStartElement("Rows");				

				//3rd Party Components용 
				if(this._SetParameter != null) this._SetParameter(this, e);

				writer.WriteStartElement("Row");				
                
				foreach(ParameterInfo pi in pInfo)
				{
                    currentIndex++;
				    // Image parameters are sent as base64. Other values are sent as ToString(),
				    // and null, of any type, becomes the literal "DBNULL".
				    if(pi.SqlDbType == System.Data.SqlDbType.Image && pi.Value != null)
				        writer.WriteElementString("Value", GetBase64(pi.Value));
				    else
				        writer.WriteElementString("Value", pi.Value == null? "DBNULL" : pi.Value.ToString());
				}
						
				// Closes Row, then Rows.
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			catch(Exception e)
			{
			    if(currentIndex == -1)
                    throw new Exception("[WriteXmlRows" + ucME, e);
                else 
			        throw new Exception("[WriteXmlRows(" + pInfo[currentIndex].Name + ")" + ucME, e);
			}
		}

		/// <summary>
		/// Only Insert, Delete and Update are offered, because WriteXmlRowsFromString maps just
		/// those kinds to row flags. The same targetStr is scanned once per requested kind, and
		/// each pass keeps only the rows whose flag matches that kind.
		/// </summary>
		public string CreateParametersFromString(string targetStr, bool bInsert, bool bDelete, bool bUpdate)
		{			
            StringBuilder sb = new StringBuilder("");
			StringWriter sw = new StringWriter(sb);
            writer = new XmlTextWriter(sw);

			try
			{
				writer.WriteStartElement("ParametersInfo");
				
				if(bInsert) WriteXmlParametersFromString(targetStr, ParameterTypeEnum.Insert);				
				if(bDelete) WriteXmlParametersFromString(targetStr, ParameterTypeEnum.Delete);				
				if(bUpdate) WriteXmlParametersFromString(targetStr, ParameterTypeEnum.Update);				
				
				writer.WriteEndElement();

				return sb.ToString();
			}
			catch(Exception e)
			{
                throw new Exception("[CreateParametersFromString" + ucME, e);
			}
			finally
			{
	            writer.Close();
			}
		}
        
		/// <summary>
		/// Same section layout as WriteXmlParameters, but the row values come from targetStr rather
		/// than from the list, so no SetParameter event is raised on this path.
		/// </summary>
		private void WriteXmlParametersFromString(string targetStr, ParameterTypeEnum pType)
		{
			try
			{
			    string tagName = "";
                ParametersInfo pinfo = new ParametersInfo();
			    
			    if(pType == ParameterTypeEnum.Insert)
			    {
                    tagName = "InsertParameters";
                    pinfo = this._InsertParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Delete)
			    {
                    tagName = "DeleteParameters";
                    pinfo = this._DeleteParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Update)
			    {
                    tagName = "UpdateParameters";
                    pinfo = this._UpdateParametersInfo;
			    }
			    
			    if(pinfo != null)
			    {
				    writer.WriteStartElement(tagName);
				    
				    WriteXmlParameterInfo(pinfo);
				    WriteXmlRowsFromString(targetStr, pinfo, pType);
				    
				    writer.WriteEndElement();
			    }
			}
			catch(Exception e)
			{				
                throw new Exception("[WriteXmlParametersFromString" + ucME, e);
			}
		}

		/// <summary>
		/// Parses targetStr as rows ending in "|\r", each holding columns that end in "|\t", with
		/// the first column as the flag. For example, "I|\t10|\tabc|\t|\rU|\t11|\t|\r" with kind
		/// Insert writes one Row with Values "10" and "abc"; the U row is skipped.
		/// </summary>
		private void WriteXmlRowsFromString(string targetStr, ParametersInfo pInfo, ParameterTypeEnum pType)
		{
			try
			{
			    string[] splitRows;
			    string[] splitCols;
			    
			    string pattern = "";
			    
     			// Kinds other than these three leave pattern empty and reach the throw below.
     			if(pType == ParameterTypeEnum.Insert)
				    pattern = "I";
                else if(pType == ParameterTypeEnum.Delete)
				    pattern = "D";				    
                else if(pType == ParameterTypeEnum.Update)
				    pattern = "U";				    
			    
			    if(pattern != "")
			    {
				    writer.WriteStartElement("Rows");				

				    // Split drops any text after the last separator, so the final row also needs
				    // its "|\r" terminator or it is not read.
				    splitRows = this.Split(targetStr, "|\r");

				    for(int row = 0; row < splitRows.Length; row++)
				    {
				        // A row segment containing no "|\t" splits into an empty array, and
				        // reading its first entry throws, which the catch wraps.
				        splitCols = this.Split(splitRows[row], "|\t");
				        
				        if(splitCols[0] == pattern)
				        {
				            writer.WriteStartElement("Row");				
				            
				            // Column 0 is the flag, so values start at column 1. They are written
				            // in order without being matched against the parameter count, and an
				            // empty column becomes an empty Value rather than DBNULL.
				            for(int col = 1; col < splitCols.Length; col++)
				            {
                                if(splitCols[col] == null)
                                {
                                    writer.WriteElementString("Value", "DBNULL");
                                }
                                else
                                {                    
				                    writer.WriteElementString("Value", splitCols[col]);
                                }
				            }
						
				            writer.WriteEndElement();
     			        }
				    }
                    
				    writer.WriteEndElement();
			    }
     			else
     			{
                    // This message is caught by the catch below and wrapped again, so it ends up
                    // as the InnerException.
                    throw new Exception("입력, 수정, 삭제를 위한 파라미터의 작성에만 사용되어야 합니다." + "[WriteXmlRowsFromString" + ucME);
				}
			}
			catch(Exception e)
			{
                throw new Exception("[WriteXmlRowsFromString" + ucME, e);
			}
		}

		/// <summary>
		/// Returns the pieces that end at each non-overlapping occurrence of pattern. Text after
		/// the last occurrence is not returned: Split("a|\tb|\tc", "|\t") gives "a" and "b".
		/// </summary>
		private string[] Split(string values, string pattern)
		{				
			string[] colArray;
			int	headIndex = 0;
			int	tailIndex = 0;

			int col = 0;

			// getArrayCount steps through values exactly as the loop below does, so the array has
			// one slot per piece filled.
			colArray = new string[getArrayCount(values, pattern)];
				
			while(headIndex != -1)
			{
				headIndex = values.IndexOf(pattern, tailIndex);

				if(headIndex > -1)
				{
					colArray[col] = values.Substring(tailIndex, headIndex-tailIndex);
					col++;
					// Resumes after the separator, so occurrences never overlap, and adjacent
					// separators yield empty strings: "a|\t|\tb" gives "a" and "".
					tailIndex = headIndex + pattern.Length;
				}
			}
				
			return colArray;
		}
			
		/// <summary>
		/// Counts non-overlapping occurrences of pattern from left to right. For example,
		/// "x|\ry|\r" with "|\r" gives 2, and text without the pattern gives 0, which makes Split
		/// return an empty array.
		/// </summary>
		private int getArrayCount(string values, string pattern)
		{
			int		index = 0;
			int		count	= 0;
			int		findpos = 0;

			count = 0;
			while(index != -1)
			{
				index = values.IndexOf(pattern, findpos);
				if(index > -1)
				{
					count++;
					findpos = index + pattern.Length;
				}
			}
			return count;
		}

		/// <summary>
		/// C1FlexGrid variant: a row takes part when its column 0 holds I, D or U matching the
		/// requested kind. The values come from the ParameterInfo list after SetParameter handlers
		/// run for that row.
		/// </summary>
		public string CreateParametersFromGrid(C1.Win.C1FlexGrid.C1FlexGrid targetGrid, bool bInsert, bool bDelete, bool bUpdate)
		{			
            StringBuilder sb = new StringBuilder("");
			StringWriter sw = new StringWriter(sb);
            writer = new XmlTextWriter(sw);

			try
			{
				writer.WriteStartElement("ParametersInfo");
				
 				if(bInsert) WriteXmlParametersFromGrid(targetGrid, ParameterTypeEnum.Insert);				
 				if(bDelete) WriteXmlParametersFromGrid(targetGrid, ParameterTypeEnum.Delete);				
 				if(bUpdate) WriteXmlParametersFromGrid(targetGrid, ParameterTypeEnum.Update);			
	
				writer.WriteEndElement();

				return sb.ToString();
			}
			catch(Exception e)
			{
                throw new Exception("[CreateParametersFromGrid" + ucME, e);
			}
			finally
			{
	            writer.Close();
			}
		}
		
		/// <summary>
		/// DataView variant: rows are chosen by DataRowState, not by a flag column. Insert picks
		/// Added rows, Delete picks Deleted rows and Update picks Modified rows.
		/// </summary>
		public string CreateParametersFromXceedGrid(DataView dataView, bool bInsert, bool bDelete, bool bUpdate)
		{			
            StringBuilder sb = new StringBuilder("");
			StringWriter sw = new StringWriter(sb);
            writer = new XmlTextWriter(sw);

			try
			{
				writer.WriteStartElement("ParametersInfo");
				
 				if(bInsert) WriteXmlParametersFromXceedGrid(dataView, ParameterTypeEnum.Insert);				
 				if(bDelete) WriteXmlParametersFromXceedGrid(dataView, ParameterTypeEnum.Delete);				
 				if(bUpdate) WriteXmlParametersFromXceedGrid(dataView, ParameterTypeEnum.Update);			
	
				writer.WriteEndElement();

				return sb.ToString();
			}
			catch(Exception e)
			{
                throw new Exception("[CreateParametersFromGrid" + ucME, e);
			}
			finally
			{
	            writer.Close();
			}
		}
				
		/// <summary>
		/// Raises SetParameter and writes one Row for each table row whose state matches the kind.
		/// The same event args object and the same ParameterInfo items are reused for every row, so
		/// a value the handler does not overwrite keeps whatever the previous row left in it.
		/// </summary>
		private void WriteXmlRowsFromXceedGrid(DataView dataView, ParametersInfo pInfo, ParameterTypeEnum pType)
		{			
		    string paramName = "";
   
			try
			{
				SetParameterEventArgs e = new SetParameterEventArgs();
				e.RowData = new RowData();
				e.RowData.RowState = pType;
                e.RowData.Parameters = pInfo;

   			// Unchanged marks a kind with no matching state and routes the call to the throw
   			// below.
   			DataRowState rowState = DataRowState.Unchanged;
   			
 			if(pType == ParameterTypeEnum.Insert)
				rowState = DataRowState.Added;
			else if(pType == ParameterTypeEnum.Delete)
				rowState = DataRowState.Deleted;
			else if(pType == ParameterTypeEnum.Update)
				rowState = DataRowState.Modified;
			
			// i counts every table row visited, including those skipped, while deleteRowIndex
			// counts only the Deleted rows written. For states [Unchanged, Deleted, Modified,
			// Deleted] with kind Delete, rows get RowIndex 1 and 3 and DeleteRowIndex 0 and 1.
			int i = 0;
			int deleteRowIndex = 0;

  			if(rowState != DataRowState.Unchanged)
			    {   
				    writer.WriteStartElement("Rows");				
	
	                // Walks the view's underlying Table, so the view's sort and row filter do not
	                // affect which rows are written or their order.
	                foreach(DataRow row in dataView.Table.Rows)
	                {
	                   if(row.RowState == rowState)
	                   {
	                      if(row.RowState == DataRowState.Deleted)
	                      {
	                         e.RowData.DeleteRowIndex = deleteRowIndex;
	                         deleteRowIndex++;
	                      }
	                      
	                      e.RowData.RowIndex = i;
	                      e.DataRow = row;
                          //3rd Party Components용 
	                      if(this._SetParameter != null) this._SetParameter(this, e);
	                      writer.WriteStartElement("Row");				
	                      
	                      foreach(ParameterInfo pi in pInfo)
	                      {
	                         paramName = pi.Name;                      
	                         
	                         if(pi.Value == null)
	                         {
	                            writer.WriteElementString("Value", "DBNULL");
	                         }
	                         else
	                         {
	                            writer.WriteElementString("Value", pi.Value.ToString());
	                         }
	                      }
	                      
	                      writer.WriteEndElement();
	                   }
	                   
	                   i++;
	                }
	                
	                writer.WriteEndElement();
     			}
     			else
     			{
					throw new Exception("입력, 수정, 삭제를 위한 파라미터의 작성에만 사용되어야 합니다." + "[WriteXmlRowsFromGrid" + ucME);
				}
			}
			catch(Exception e)
			{
				// paramName holds the last parameter reached, which may belong to an earlier row
				// when the failure happens before this row's loop, and is empty when no value was
				// written yet.
				throw new Exception("[WriteXmlRowsFromGrid(" + paramName + ")" + ucME, e);
			}
		}

		/// <summary>
		/// Same section layout as WriteXmlParameters, limited to the three kinds that map to row
		/// states.
		/// </summary>
		private void WriteXmlParametersFromXceedGrid(DataView dataView, ParameterTypeEnum pType)
		{			
			try
			{
			    string tagName = "";
                ParametersInfo pinfo = new ParametersInfo();
			    
			    if(pType == ParameterTypeEnum.Insert)
			    {
                    tagName = "InsertParameters";
                    pinfo = this._InsertParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Delete)
			    {
                    tagName = "DeleteParameters";
                    pinfo = this._DeleteParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Update)
			    {
                    tagName = "UpdateParameters";
                    pinfo = this._UpdateParametersInfo;
			    }
			    
			    if(pinfo != null)
			    {
				    writer.WriteStartElement(tagName);
				    
				    WriteXmlParameterInfo(pinfo);
				    WriteXmlRowsFromXceedGrid(dataView, pinfo, pType);
				    
				    writer.WriteEndElement();
			    }
			}
			catch(Exception e)
			{				
                throw new Exception("[WriteXmlParametersFromGrid" + ucME, e);
			}
		}

		/// <summary>
		/// Same section layout as WriteXmlParameters, limited to the three kinds that map to grid
		/// flags.
		/// </summary>
		private void WriteXmlParametersFromGrid(C1.Win.C1FlexGrid.C1FlexGrid targetGrid, ParameterTypeEnum pType)
		{			
			try
			{
			    string tagName = "";
                ParametersInfo pinfo = new ParametersInfo();
			    
			    if(pType == ParameterTypeEnum.Insert)
			    {
                    tagName = "InsertParameters";
                    pinfo = this._InsertParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Delete)
			    {
                    tagName = "DeleteParameters";
                    pinfo = this._DeleteParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Update)
			    {
                    tagName = "UpdateParameters";
                    pinfo = this._UpdateParametersInfo;
			    }
			    
			    if(pinfo != null)
			    {
				    writer.WriteStartElement(tagName);
				    
				    WriteXmlParameterInfo(pinfo);
				    WriteXmlRowsFromGrid(targetGrid, pinfo, pType);
				    
				    writer.WriteEndElement();
			    }
			}
			catch(Exception e)
			{				
                throw new Exception("[WriteXmlParametersFromGrid" + ucME, e);
			}
		}
		
		/// <summary>
		/// Loops over the grid's data rows and writes a Row for each one flagged with this kind's
		/// letter in column 0, raising SetParameter first. DataRow in the event args is never set
		/// here, so handlers see it as null.
		/// </summary>
		private void WriteXmlRowsFromGrid(C1.Win.C1FlexGrid.C1FlexGrid targetGrid, ParametersInfo pInfo, ParameterTypeEnum pType)
		{			
		    string paramName = "";
   
			try
			{
				SetParameterEventArgs e = new SetParameterEventArgs();
				e.RowData = new RowData();
				e.RowData.RowState = pType;
                e.RowData.Parameters = pInfo;
                
            string pattern = "";
   		if(pType == ParameterTypeEnum.Insert)
				pattern = "I";
			else if(pType == ParameterTypeEnum.Delete)
				pattern = "D";
			else if(pType == ParameterTypeEnum.Update)
				pattern = "U";

  			if(pattern != "")
			    {
				    writer.WriteStartElement("Rows");				

				    // Starting at Rows.Fixed skips the fixed header rows.
				    for(int row = targetGrid.Rows.Fixed; row < targetGrid.Rows.Count; row++)				            
				    {
				       // The null check keeps empty flag cells from being converted to text.
				       if(targetGrid[row, 0] != null && targetGrid[row, 0].ToString() == pattern)
				       {
				           // RowIndex is the grid row number including fixed rows; with one fixed
				           // row, the first data row reports 1.
				           e.RowData.RowIndex = row;
                           //3rd Party Components용 
				          if(this._SetParameter != null) this._SetParameter(this, e);
				          
				          writer.WriteStartElement("Row");				

                    foreach(ParameterInfo pi in pInfo)
                    {
                       paramName = pi.Name;                      
                       
                       if(pi.Value == null)
                       {
                          writer.WriteElementString("Value", "DBNULL");
                       }
                       else
                       {
                          writer.WriteElementString("Value", pi.Value.ToString());
                       }
                    }

                    writer.WriteEndElement();
     			        }
				    }
                    
				    writer.WriteEndElement();
			    }
     			else
     			{
					throw new Exception("입력, 수정, 삭제를 위한 파라미터의 작성에만 사용되어야 합니다." + "[WriteXmlRowsFromGrid" + ucME);
				}
			}
			catch(Exception e)
			{
				throw new Exception("[WriteXmlRowsFromGrid(" + paramName + ")" + ucME, e);
			}
		}
		
		//New Grid Control DevExpress
		public string CreateParametersFromGridNew(DevExpress.Xpf.Grid.GridControl targetGrid, bool bInsert, bool bDelete, bool bUpdate)
		{			
            // DevExpress grid variant: the grid's ItemsSource must be a DataTable with a dxg_flag
            // column holding I, D or U. Sections follow the order Insert, Delete, Update.
            StringBuilder sb = new StringBuilder("");
			StringWriter sw = new StringWriter(sb);
            writer = new XmlTextWriter(sw);

			try
			{
				writer.WriteStartElement("ParametersInfo");
				
 				if(bInsert) WriteXmlParametersFromGridNew(targetGrid, ParameterTypeEnum.Insert);				
 				if(bDelete) WriteXmlParametersFromGridNew(targetGrid, ParameterTypeEnum.Delete);				
 				if(bUpdate) WriteXmlParametersFromGridNew(targetGrid, ParameterTypeEnum.Update);			
	
				writer.WriteEndElement();

				return sb.ToString();
			}
			catch(Exception e)
			{
                throw new Exception("[CreateParametersFromGrid" + ucME, e);
			}
			finally
			{
	            writer.Close();
			}
		}
		
		/// <summary>
		/// Same section layout as WriteXmlParameters, feeding the DevExpress row writer.
		/// </summary>
		private void WriteXmlParametersFromGridNew(DevExpress.Xpf.Grid.GridControl targetGrid, ParameterTypeEnum pType)
		{			
			try
			{
			    string tagName = "";
                ParametersInfo pinfo = new ParametersInfo();
			    
			    if(pType == ParameterTypeEnum.Insert)
			    {
                    tagName = "InsertParameters";
                    pinfo = this._InsertParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Delete)
			    {
                    tagName = "DeleteParameters";
                    pinfo = this._DeleteParametersInfo;
			    }
			    else if(pType == ParameterTypeEnum.Update)
			    {
                    tagName = "UpdateParameters";
                    pinfo = this._UpdateParametersInfo;
			    }
			    
			    if(pinfo != null)
			    {
				    writer.WriteStartElement(tagName);
				    
				    WriteXmlParameterInfo(pinfo);
				    WriteXmlRowsFromGridNew(targetGrid, pinfo, pType);
				    
				    writer.WriteEndElement();
			    }
			}
			catch(Exception e)
			{				
                throw new Exception("[WriteXmlParametersFromGrid" + ucME, e);
			}
		}
		
		/// <summary>
		/// Writes a Row for each DataTable row whose dxg_flag matches the kind, passing that row
		/// and its index to SetParameter before reading the parameter values.
		/// </summary>
		private void WriteXmlRowsFromGridNew(DevExpress.Xpf.Grid.GridControl targetGrid, ParametersInfo pInfo, ParameterTypeEnum pType)
		{			
		    string paramName = "";
   
			try
			{
				SetParameterEventArgs e = new SetParameterEventArgs();
				e.RowData = new RowData();
				e.RowData.RowState = pType;
                e.RowData.Parameters = pInfo;
                
                string pattern = "";
   		if(pType == ParameterTypeEnum.Insert)
				pattern = "I";
			else if(pType == ParameterTypeEnum.Delete)
				pattern = "D";
			else if(pType == ParameterTypeEnum.Update)
				pattern = "U";

  			if(pattern != "")
			    {
				    writer.WriteStartElement("Rows");				
                    
				    // A source that is not a DataTable fails this cast, which the catch wraps with
				    // the last parameter name, empty at this point.
				    DataTable dt = (DataTable)targetGrid.ItemsSource;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Convert.ToString returns an empty string for DBNull, so rows with no
                        // flag never match any kind.
                        if (Convert.ToString(dt.Rows[i]["dxg_flag"]) == pattern)          //Flag의 값이 같을때
				        {
				            // RowIndex here is the position in the DataTable, counting every row
				            // whether or not it matched.
				            e.RowData.RowIndex = i;
				            e.DataRow = dt.Rows[i];
                            //3rd Party Components용 
				            if(this._SetParameter != null) this._SetParameter(this, e);
				          
				            writer.WriteStartElement("Row");				

                            foreach (ParameterInfo pi in pInfo)
                            {
                                paramName = pi.Name;

                                // Values taken from the DataRow are DBNull.Value, and a value the
                                // handler leaves null is DBNULL too, as in the other row writers.
                                if (pi.Value == null || pi.Value == System.DBNull.Value)
                                {
                                    writer.WriteElementString("Value", "DBNULL");
                                }
                                else
                                {
                                    writer.WriteElementString("Value", pi.Value.ToString());
                                }
                            }

                            writer.WriteEndElement();
                        }
                    }
                    
				    writer.WriteEndElement();
			    }
     			else
     			{
					throw new Exception("입력, 수정, 삭제를 위한 파라미터의 작성에만 사용되어야 합니다." + "[WriteXmlRowsFromGrid" + ucME);
				}
			}
			catch(Exception e)
			{
				throw new Exception("[WriteXmlRowsFromGrid(" + paramName + ")" + ucME, e);
			}
		}
		/// <summary>
		/// Image to base64 Data
		/// </summary>
		/// <param name="value">Only "System.Drawing.Image"</param>
		private string GetBase64(object value)
		{
		    try
		    {
                // Saves the image in its own RawFormat. Position is reset to 0 because Save leaves
                // the stream at its end, and the bytes are then read back in full and
                // Base64-encoded.
                MemoryStream stream = new System.IO.MemoryStream();
                ((System.Drawing.Image)value).Save(stream, ((System.Drawing.Image)value).RawFormat);

                byte[] image64 = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(image64, 0, image64.Length);
		    
                return System.Convert.ToBase64String(image64);
		    }
		    catch(Exception)
		    {
		        // Any failure of the image path, including a value that is not an Image, falls
		        // back to treating the value as a byte array. If that cast also fails, the
		        // exception leaves this catch and reaches the caller's catch.
		        return System.Convert.ToBase64String((byte[])value);
		    }
		}
		

		

		#region "Return을 받는 메소드"
		/// <summary>
		/// ExecuteParameters[스칼라]
		/// </summary>
		/// <returns>parameter 값</returns>
		public string[] GetOutParamValue(string strParam, ParameterTypeEnum pType)
		{
			// Returns the text of every Value under every Row of the chosen section, in document
			// order. For two Rows of two Values each, the array holds four strings, row by row.
			XmlDocument xmlDoc = new XmlDocument();

			try
			{
				string node = "";

				xmlDoc.LoadXml(strParam);   

                // Select has no case, so node stays empty for it, and the XPath query on an empty
                // expression throws, which the catch wraps.
                switch (pType)
                {
                    case ParameterTypeEnum.Insert :
                       node = "ParametersInfo/InsertParameters/Rows/Row/Value"; break;                
                    case ParameterTypeEnum.Update :
                       node = "ParametersInfo/UpdateParameters/Rows/Row/Value"; break;                
                    case ParameterTypeEnum.Delete :
                       node = "ParametersInfo/DeleteParameters/Rows/Row/Value"; break;                
                    case ParameterTypeEnum.Execute :
                       node = "ParametersInfo/ExecuteParameters/Rows/Row/Value"; break;                
                    case ParameterTypeEnum.Custom :
                       node = "ParametersInfo/CustomParameters/Rows/Row/Value"; break;    
                }

				// A missing section selects no nodes and yields an empty array.
				string[] strArray = new string[xmlDoc.SelectNodes(node).Count];

				for(int i = 0; i < xmlDoc.SelectNodes(node).Count; i++)
				{
					strArray.SetValue(xmlDoc.SelectNodes(node).Item(i).InnerText, i);
				}
				
				return strArray;

			}
			catch(Exception e)
			{
                throw new Exception("[GetOutParamValue" + ucME, e);
			}
			finally
			{
				if(xmlDoc != null) xmlDoc = null;
			}		
		}			
			
		/// <summary>
		/// ExecuteParameters[리스트]
		/// </summary>
		/// <returns>parameter 값</returns>
		public string GetOutParamValue(string strParam, ParameterTypeEnum pType, int paramIndex)
		{
			// Returns the paramIndex-th child of the first Row only, so later rows are ignored. A
			// missing section or an index past the last Value leaves a null node, and the
			// resulting exception is wrapped by the catch.
			XmlDocument xmlDoc = new XmlDocument();

			try
			{
				string node = "";
                
				xmlDoc.LoadXml(strParam);   

                switch (pType)
                {
                    case ParameterTypeEnum.Insert:
                        node = "ParametersInfo/InsertParameters/Rows/Row";
                        break;
                    case ParameterTypeEnum.Update:
                        node = "ParametersInfo/UpdateParameters/Rows/Row";
                        break;
                    case ParameterTypeEnum.Delete:
                        node = "ParametersInfo/DeleteParameters/Rows/Row";
                        break;
                    case ParameterTypeEnum.Execute:
                        node = "ParametersInfo/ExecuteParameters/Rows/Row";
                        break;
                    case ParameterTypeEnum.Custom:
                        node = "ParametersInfo/CustomParameters/Rows/Row";
                        break;
                }

                return xmlDoc.SelectSingleNode(node).ChildNodes.Item(paramIndex).InnerText;
			}
			catch(Exception e)
			{
                throw new Exception("[GetOutParamValue" + ucME, e);
			}
			finally
			{
				if(xmlDoc != null) xmlDoc = null;
			}		
		}			

		#endregion
		#endregion
    }
    
    ///<summary>
    ///SetParameterEventArgs 클래스는 SetParameterEvent 이벤트에 대한 데이터를 제공합니다.
    ///</summary>
    public class SetParameterEventArgs : EventArgs
    {
        private bool _Cancel;
        private RowData _RowData;
        private DataRow _dataRow;
        private DataView _dataView;
        
        /// <summary>
        /// The row writers create one instance per section and reuse it for every row, overwriting
        /// RowIndex, DeleteRowIndex and DataRow as they go.
        /// </summary>
        public SetParameterEventArgs()
        {
            this._Cancel = false;
        }
            
        public bool Cancel
        {
            get{return this._Cancel;}
            set{this._Cancel = value;}
        }

        public RowData RowData
        {
            get{return this._RowData;}
            set{this._RowData = value;}
        }
        
        /// <summary>
        /// Set only by the DataView and DevExpress row writers; it stays null for the other
        /// sources.
        /// </summary>
        public DataRow DataRow
        {
            get{return this._dataRow;}
            set{this._dataRow = value;}
        }
        
        public DataView TargetDataView
        {
            get{return this._dataView;}
            set{this._dataView = value;}
        }
    }
}
