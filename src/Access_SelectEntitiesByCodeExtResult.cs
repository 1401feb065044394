/*
 * Holds one row returned by the data context's Access_SelectEntitiesByCodeExt call: an element ID,
 * state ID, status ID, name and code, all of which may be null. LINQ to SQL creates instances with
 * the parameterless constructor and fills them through the ColumnAttribute mappings. The class
 * raises no change events, so it only carries query output. HozObjectEnvironments keeps just the
 * rows that have an element ID.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Navigator.Brivetia.Services.FuelFunctions
{
	public partial class Access_SelectEntitiesByCodeExtResult
	{
		/// <summary>
		/// Backing field named by Storage in the column mapping, so loading a row writes here
		/// directly rather than through the setter.
		/// </summary>
		private System.Nullable<int> _EnableElement_ID;
		
		private System.Nullable<int> _EnableElementState_ID;
		
		private System.Nullable<int> _EnableElementStatus_ID;
		
		private string _EnableElement_Name;
		
		private string _EnableElement_Code;
		
    		#region Extensibility Method Definitions
    		#endregion
    
		public Access_SelectEntitiesByCodeExtResult()
		{
		}
		
		/// <summary>
		/// Setters in this class store a value only when it differs. An equal value, including null
		/// over null, leaves the field untouched, and no notification is raised in either case.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableElement_ID", DbType="Int")]
		public System.Nullable<int> EnableElement_ID
		{
			get
			{
				return this._EnableElement_ID;
			}
			set
			{
				if ((this._EnableElement_ID != value))
				{
					this._EnableElement_ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableElementState_ID", DbType="Int")]
		public System.Nullable<int> EnableElementState_ID
		{
			get
			{
				return this._EnableElementState_ID;
			}
			set
			{
				if ((this._EnableElementState_ID != value))
				{
					this._EnableElementState_ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableElementStatus_ID", DbType="Int")]
		public System.Nullable<int> EnableElementStatus_ID
		{
			get
			{
				return this._EnableElementStatus_ID;
			}
			set
			{
				if ((this._EnableElementStatus_ID != value))
				{
					this._EnableElementStatus_ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableElement_Name", DbType="NVarChar(250)")]
		public string EnableElement_Name
		{
			get
			{
				return this._EnableElement_Name;
			}
			set
			{
				if ((this._EnableElement_Name != value))
				{
					this._EnableElement_Name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnableElement_Code", DbType="NVarChar(250)")]
		public string EnableElement_Code
		{
			get
			{
				return this._EnableElement_Code;
			}
			set
			{
				if ((this._EnableElement_Code != value))
				{
					this._EnableElement_Code = value;
				}
			}
		}
	}
}
