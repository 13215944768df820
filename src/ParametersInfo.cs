/*
 * Holds the parameter definitions of one set. ParameterInfo carries a parameter's name, direction,
 * precision, scale, size, database type and the value given to it. ParametersInfo is a
 * serializable list of these, filled from comma-separated text.
 */
using System;
using System.Collections;
using System.Data;

namespace LANROREX.Components
{
	/// <summary>
	/// 파라미터 한 개의 정보
	/// </summary>
	[Serializable()]
	public class ParameterInfo
	{
		private string _Name;
		/// <summary>
		/// A new parameter starts as Input and VarChar, with precision, scale and size at zero.
		/// </summary>
		private ParameterDirection _Direction = ParameterDirection.Input;
		private byte _Precision;
		private byte _Scale;
		private int _Size;
		private SqlDbType _SqlDbType = SqlDbType.VarChar;
		private object _Value;

		public string Name
		{
			get{ return _Name; }
			set{ _Name = value; }
		}

		public ParameterDirection Direction
		{
			get{ return _Direction; }
			set{ _Direction = value; }
		}

		public byte Precision
		{
			get{ return _Precision; }
			set{ _Precision = value; }
		}

		public byte Scale
		{
			get{ return _Scale; }
			set{ _Scale = value; }
		}

		public int Size
		{
			get{ return _Size; }
			set{ _Size = value; }
		}

		public SqlDbType SqlDbType
		{
			get{ return _SqlDbType; }
			set{ _SqlDbType = value; }
		}

		/// <summary>
		/// SetParameter 이벤트에서 지정하는 값
		/// </summary>
		public object Value
		{
			get{ return _Value; }
			set{ _Value = value; }
		}
	}

	/// <summary>
	/// ParameterInfo의 컬렉션
	/// </summary>
	[Serializable()]
	public class ParametersInfo : CollectionBase
	{
		public ParameterInfo this[int index]
		{
			get{ return (ParameterInfo)List[index]; }
		}

		/// <summary>
		/// "Name,Direction,Precision,Scale,Size,SqlDbType," 형식의 문자열로 파라미터 추가
		/// </summary>
		public int Add(string info)
		{
			// Example: "@Id,Input,0,0,4,Int," splits into seven parts, giving @Id, Input,
			// precision 0, scale 0, size 4 and Int; the empty seventh part after the trailing
			// comma is ignored. Fewer than six parts make the indexing throw.
			string[] values = info.Split(',');
			ParameterInfo pInfo = new ParameterInfo();
			pInfo.Name = values[0];
			pInfo.Direction = (ParameterDirection)Enum.Parse(typeof(ParameterDirection), values[1]);
			pInfo.Precision = byte.Parse(values[2]);
			pInfo.Scale = byte.Parse(values[3]);
			pInfo.Size = int.Parse(values[4]);
			pInfo.SqlDbType = (SqlDbType)Enum.Parse(typeof(SqlDbType), values[5]);
			// Every part is parsed before List.Add, so a bad direction, type or number throws and
			// leaves the list unchanged.
			return List.Add(pInfo);
		}
	}
}
