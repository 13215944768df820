using System;

namespace LANROREX.Components
{
	/// <summary>
	/// 파라미터 종류(조회, 입력, 삭제, 수정, 실행, 사용자정의)
	/// </summary>
	public enum ParameterTypeEnum
	{
		Select,
		Insert,
		Delete,
		Update,
		Execute,
		Custom
	}

	public delegate void SetParameterEventHandler(object sender, SetParameterEventArgs e);

	/// <summary>
	/// SetParameter 이벤트에서 값을 지정할 행의 정보
	/// </summary>
	public class RowData
	{
		private ParameterTypeEnum _RowState;
		private ParametersInfo _Parameters;
		private int _RowIndex;
		private int _DeleteRowIndex;

		public ParameterTypeEnum RowState
		{
			get{ return _RowState; }
			set{ _RowState = value; }
		}

		public ParametersInfo Parameters
		{
			get{ return _Parameters; }
			set{ _Parameters = value; }
		}

		public int RowIndex
		{
			get{ return _RowIndex; }
			set{ _RowIndex = value; }
		}

		public int DeleteRowIndex
		{
			get{ return _DeleteRowIndex; }
			set{ _DeleteRowIndex = value; }
		}
	}
}
