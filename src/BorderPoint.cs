/*
 * Maps one vertex of an area from dbo.BorderPoints: its order number and nullable X and Y values.
 * It links to its Area only through the plain Area_ID column, with no reference property. Unlike
 * Area's foreign keys, that ID can therefore be changed at any time without an exception. Setters
 * follow the same order as the other entities: skip if equal, then hook, notify, store, notify,
 * hook.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.BorderPoints")]
	public partial class BorderPoint : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _BorderPoint_ID;
		
		/// <summary>
		/// No EntityRef backs this key, so nothing here checks that an Area with this ID exists or
		/// updates that Area's BorderPoints set.
		/// </summary>
		private int _Area_ID;
		
		/// <summary>
		/// The order column is required, but nothing in this class sorts points by it or checks
		/// that the numbers are unique.
		/// </summary>
		private int _BorderPoint_Order;
		
		/// <summary>
		/// X and Y are Decimal(22,10) in the database, allowing up to 12 digits before the point
		/// and 10 after.
		/// </summary>
		private System.Nullable<decimal> _BorderPoint_X;
		
		private System.Nullable<decimal> _BorderPoint_Y;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnBorderPoint_IDChanging(int value);
		partial void OnBorderPoint_IDChanged();
		partial void OnArea_IDChanging(int value);
		partial void OnArea_IDChanged();
		partial void OnBorderPoint_OrderChanging(int value);
		partial void OnBorderPoint_OrderChanged();
		partial void OnBorderPoint_XChanging(System.Nullable<decimal> value);
		partial void OnBorderPoint_XChanged();
		partial void OnBorderPoint_YChanging(System.Nullable<decimal> value);
		partial void OnBorderPoint_YChanged();
		#endregion
		
		public BorderPoint()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BorderPoint_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int BorderPoint_ID
		{
			get
			{
				return this._BorderPoint_ID;
			}
			set
			{
				if ((this._BorderPoint_ID != value))
				{
					this.OnBorderPoint_IDChanging(value);
					this.SendPropertyChanging();
					this._BorderPoint_ID = value;
					this.SendPropertyChanged("BorderPoint_ID");
					this.OnBorderPoint_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Area_ID", DbType="Int NOT NULL")]
		public int Area_ID
		{
			get
			{
				return this._Area_ID;
			}
			set
			{
				if ((this._Area_ID != value))
				{
					this.OnArea_IDChanging(value);
					this.SendPropertyChanging();
					this._Area_ID = value;
					this.SendPropertyChanged("Area_ID");
					this.OnArea_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BorderPoint_Order", DbType="Int NOT NULL")]
		public int BorderPoint_Order
		{
			get
			{
				return this._BorderPoint_Order;
			}
			set
			{
				if ((this._BorderPoint_Order != value))
				{
					this.OnBorderPoint_OrderChanging(value);
					this.SendPropertyChanging();
					this._BorderPoint_Order = value;
					this.SendPropertyChanged("BorderPoint_Order");
					this.OnBorderPoint_OrderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BorderPoint_X", DbType="Decimal(22,10)")]
		public System.Nullable<decimal> BorderPoint_X
		{
			get
			{
				return this._BorderPoint_X;
			}
			set
			{
				// Comparison on Nullable<decimal> treats two nulls as equal and null against a
				// number as unequal. Setting null on a null X therefore raises no events, while
				// clearing an X that has a value does.
				if ((this._BorderPoint_X != value))
				{
					this.OnBorderPoint_XChanging(value);
					this.SendPropertyChanging();
					this._BorderPoint_X = value;
					this.SendPropertyChanged("BorderPoint_X");
					this.OnBorderPoint_XChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BorderPoint_Y", DbType="Decimal(22,10)")]
		public System.Nullable<decimal> BorderPoint_Y
		{
			get
			{
				return this._BorderPoint_Y;
			}
			set
			{
				if ((this._BorderPoint_Y != value))
				{
					this.OnBorderPoint_YChanging(value);
					this.SendPropertyChanging();
					this._BorderPoint_Y = value;
					this.SendPropertyChanged("BorderPoint_Y");
					this.OnBorderPoint_YChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Listeners get the shared empty-name argument, so only PropertyChanged tells
				// which column changed.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
