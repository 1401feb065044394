/*
 * Carries one row returned by the Access_SelectRelationEntitiesByCode call: three nullable integer
 * IDs for an element, its state and its status. Columns map to private fields through Storage, so
 * loading sets the fields directly. The public setters only assign a differing value and raise no
 * events.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Navigator.Brivetia.Services.FuelFunctions
{
	public partial class Access_SelectRelationEntitiesByCodeResult
	{
		private System.Nullable<int> _EnableElement_ID;
		
		private System.Nullable<int> _EnableElementState_ID;
		
		private System.Nullable<int> _EnableElementStatus_ID;
		
    		#region Extensibility Method Definitions
    		#endregion
    
		public Access_SelectRelationEntitiesByCodeResult()
		{
		}
		
		/// <summary>
		/// A null here means the row had no element ID, so callers must check HasValue before
		/// reading Value, which throws on null.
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
	}
}
