/*
 * Maps a row of dbo.HozObjects: a point with nullable decimal X and Y and a nullable HozType, tied
 * to an owning Element through Element_ID. A scalar setter ignores an equal value; otherwise it
 * calls its partial Changing hook, raises PropertyChanging, writes the field, raises
 * PropertyChanged with the property name, then calls its Changed hook. The Element association
 * moves this object between the old and new Element's HozObjects collections and copies the new
 * key into Element_ID. Once that association is loaded or assigned, the key can change only
 * through Element.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.HozObjects")]
	public partial class HozObject : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name, so PropertyChanging subscribers learn
		/// that this object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _HozObject_ID;
		
		private int _Element_ID;
		
		private System.Nullable<decimal> _Point_X;
		
		private System.Nullable<decimal> _Point_Y;
		
		private System.Nullable<int> _HozType;
		
		/// <summary>
		/// Starts as default(EntityRef), with nothing loaded or assigned, so
		/// HasLoadedOrAssignedValue is false until Element is read from the database or set.
		/// </summary>
		private EntityRef<Element> _Element;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnHozObject_IDChanging(int value);
		partial void OnHozObject_IDChanged();
		partial void OnElement_IDChanging(int value);
		partial void OnElement_IDChanged();
		partial void OnPoint_XChanging(System.Nullable<decimal> value);
		partial void OnPoint_XChanged();
		partial void OnPoint_YChanging(System.Nullable<decimal> value);
		partial void OnPoint_YChanged();
		partial void OnHozTypeChanging(System.Nullable<int> value);
		partial void OnHozTypeChanged();
		partial void OnElementChanging(Element value);
		partial void OnElementChanged();
		#endregion  
		
		public HozObject()
		{
			this._Element = default(EntityRef<Element>);
			OnCreated();
		}
		
		/// <summary>
		/// Database identity and, together with Element_ID, part of a composite primary key;
		/// AutoSync.OnInsert reads the generated value back after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HozObject_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int HozObject_ID
		{
			get
			{
				return this._HozObject_ID;
			}
			set
			{
				if ((this._HozObject_ID != value))
				{
					this.OnHozObject_IDChanging(value);
					this.SendPropertyChanging();
					this._HozObject_ID = value;
					this.SendPropertyChanged("HozObject_ID");
					this.OnHozObject_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Element_ID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// After Element is loaded or assigned, a raw key change would no longer match
					// the referenced entity, so the change must go through Element instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Point_X", DbType="Decimal(22,10)")]
		public System.Nullable<decimal> Point_X
		{
			get
			{
				return this._Point_X;
			}
			set
			{
				if ((this._Point_X != value))
				{
					this.OnPoint_XChanging(value);
					this.SendPropertyChanging();
					this._Point_X = value;
					this.SendPropertyChanged("Point_X");
					this.OnPoint_XChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Point_Y", DbType="Decimal(22,10)")]
		public System.Nullable<decimal> Point_Y
		{
			get
			{
				return this._Point_Y;
			}
			set
			{
				if ((this._Point_Y != value))
				{
					this.OnPoint_YChanging(value);
					this.SendPropertyChanging();
					this._Point_Y = value;
					this.SendPropertyChanged("Point_Y");
					this.OnPoint_YChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HozType", DbType="Int")]
		public System.Nullable<int> HozType
		{
			get
			{
				return this._HozType;
			}
			set
			{
				if ((this._HozType != value))
				{
					this.OnHozTypeChanging(value);
					this.SendPropertyChanging();
					this._HozType = value;
					this.SendPropertyChanged("HozType");
					this.OnHozTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Element_HozObject", Storage="_Element", ThisKey="Element_ID", OtherKey="Element_ID", IsForeignKey=true)]
		public Element Element
		{
			get
			{
				return this._Element.Entity;
			}
			set
			{
				Element previousValue = this._Element.Entity;
				// Runs for a new value, and also on the first assignment even when both sides are
				// null, so that assigning null still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Element.HasLoadedOrAssignedValue == false)))
				{
					this.OnElementChanging(value);
					this.SendPropertyChanging();
					// The previous owner loses this object from its HozObjects before the new
					// owner gains it.
					if ((previousValue != null))
					{
						this._Element.Entity = null;
						previousValue.HozObjects.Remove(this);
					}
					this._Element.Entity = value;
					if ((value != null))
					{
						value.HozObjects.Add(this);
						// The key is written to the field directly, so PropertyChanged fires for
						// Element only, not for Element_ID. Assigning null resets the key to 0,
						// for example from 17 to 0.
						this._Element_ID = value.Element_ID;
					}
					else
					{
						this._Element_ID = default(int);
					}
					this.SendPropertyChanged("Element");
					this.OnElementChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before every field write, so a subscriber can observe the object as it was before
		/// the change. Without subscribers it does nothing.
		/// </summary>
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
