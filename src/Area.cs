/*
 * Maps one row of dbo.Areas through LINQ to SQL: an optional width and geometry code, a required
 * Element and SystemCoordinate, and the BorderPoints that share its Area_ID. Every column setter
 * returns at once when the value is unchanged. Otherwise it calls the Changing hook, raises
 * PropertyChanging, stores the value, raises PropertyChanged with the column name and calls the
 * Changed hook, in that order. Each foreign-key ID and its reference property are kept in step:
 * the ID setter throws once the reference is loaded or assigned, and the reference setter copies
 * the key from the entity it receives.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Areas")]
	public partial class Area : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty name serves every PropertyChanging event, so listeners
		/// learn that the entity is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Area_ID;
		
		private int _Element_ID;
		
		private int _SystemCoordinate_ID;
		
		private System.Nullable<decimal> _Area_Width;
		
		private System.Nullable<int> _Area_Geometry;
		
		private EntityRef<Element> _Element;
		
		private EntityRef<SystemCoordinate> _SystemCoordinate;
		
		private EntitySet<BorderPoint> _BorderPoints;
		
		#region Extensibility Method Definitions
		/// <summary>
		/// These partial hooks have no body here. A C# partial method without an implementation is
		/// removed together with its calls.
		/// </summary>
		partial void OnCreated();
		partial void OnArea_IDChanging(int value);
		partial void OnArea_IDChanged();
		partial void OnElement_IDChanging(int value);
		partial void OnElement_IDChanged();
		partial void OnSystemCoordinate_IDChanging(int value);
		partial void OnSystemCoordinate_IDChanged();
		partial void OnArea_WidthChanging(System.Nullable<decimal> value);
		partial void OnArea_WidthChanged();
		partial void OnArea_GeometryChanging(System.Nullable<int> value);
		partial void OnArea_GeometryChanged();
		#endregion
		
		public Area()
		{
			// The border-point set is created without attach or detach callbacks, so adding or
			// removing a point runs no code on the point itself.
			this._BorderPoints = new EntitySet<BorderPoint>();
			this._Element = default(EntityRef<Element>);
			this._SystemCoordinate = default(EntityRef<SystemCoordinate>);
			OnCreated();
		}
		
		/// <summary>
		/// The key is an identity column. The database assigns it, and AutoSync.OnInsert reads it
		/// back into this field after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Area_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Element_ID", DbType="Int NOT NULL")]
		public int Element_ID
		{
			get
			{
				return this._Element_ID;
			}
			set
			{
				if ((this._Element_ID != value))
				{
					// Changing the raw key after Element has been loaded or assigned would leave
					// the two disagreeing, so the setter throws
					// ForeignKeyReferenceAlreadyHasValueException instead.
					if (this._Element.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnElement_IDChanging(value);
					this.SendPropertyChanging();
					this._Element_ID = value;
					this.SendPropertyChanged("Element_ID");
					this.OnElement_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_ID", DbType="Int NOT NULL")]
		public int SystemCoordinate_ID
		{
			get
			{
				return this._SystemCoordinate_ID;
			}
			set
			{
				if ((this._SystemCoordinate_ID != value))
				{
					if (this._SystemCoordinate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnSystemCoordinate_IDChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_ID = value;
					this.SendPropertyChanged("SystemCoordinate_ID");
					this.OnSystemCoordinate_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Area_Width", DbType="Decimal(22,10)")]
		public System.Nullable<decimal> Area_Width
		{
			get
			{
				return this._Area_Width;
			}
			set
			{
				if ((this._Area_Width != value))
				{
					this.OnArea_WidthChanging(value);
					this.SendPropertyChanging();
					this._Area_Width = value;
					this.SendPropertyChanged("Area_Width");
					this.OnArea_WidthChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Area_Geometry", DbType="Int")]
		public System.Nullable<int> Area_Geometry
		{
			get
			{
				return this._Area_Geometry;
			}
			set
			{
				if ((this._Area_Geometry != value))
				{
					this.OnArea_GeometryChanging(value);
					this.SendPropertyChanging();
					this._Area_Geometry = value;
					this.SendPropertyChanged("Area_Geometry");
					this.OnArea_GeometryChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Element_Area", Storage="_Element", ThisKey="Element_ID", OtherKey="Element_ID", IsForeignKey=true)]
		public Element Element
		{
			get
			{
				return this._Element.Entity;
			}
			set
			{
				Element previousValue = this._Element.Entity;
				// The body also runs when the same value is assigned to a never-loaded reference.
				// For example, assigning null to a fresh Area still marks the reference as
				// assigned and sets Element_ID to 0.
				if (((previousValue != value) 
							|| (this._Element.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._Element.Entity = value;
					if ((value != null))
					{
						// The backing field is written directly because the Element_ID setter
						// would now throw, since the reference is assigned.
						this._Element_ID = value.Element_ID;
					}
					else
					{
						this._Element_ID = default(int);
					}
					this.SendPropertyChanged("Element");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SystemCoordinate_Area", Storage="_SystemCoordinate", ThisKey="SystemCoordinate_ID", OtherKey="SystemCoordinate_ID", IsForeignKey=true)]
		public SystemCoordinate SystemCoordinate
		{
			get
			{
				return this._SystemCoordinate.Entity;
			}
			set
			{
				SystemCoordinate previousValue = this._SystemCoordinate.Entity;
				if (((previousValue != value) 
							|| (this._SystemCoordinate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The reference is cleared before Remove, so if the old coordinate's
					// collection calls back into this setter with null, the setter finds nothing
					// to change and returns.
					if ((previousValue != null))
					{
						this._SystemCoordinate.Entity = null;
						previousValue.Areas.Remove(this);
					}
					this._SystemCoordinate.Entity = value;
					if ((value != null))
					{
						// Add runs after the reference is set, so a call back into this setter
						// with the same coordinate changes nothing.
						value.Areas.Add(this);
						this._SystemCoordinate_ID = value.SystemCoordinate_ID;
					}
					else
					{
						this._SystemCoordinate_ID = default(int);
					}
					this.SendPropertyChanged("SystemCoordinate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Area_BorderPoint", Storage="_BorderPoints", ThisKey="Area_ID", OtherKey="Area_ID")]
		public EntitySet<BorderPoint> BorderPoints
		{
			get
			{
				return this._BorderPoints;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than swapping the set
				// object.
				this._BorderPoints.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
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
