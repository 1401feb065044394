/*
 * Maps one row of dbo.Elements: code, name and info strings, a required ElementStatus, and a set
 * of HozObjects that carry its Element_ID. The HozObjects set is built with callbacks. Adding an
 * object to it assigns this element to that object's Element property, and removing it assigns
 * null, keeping both sides of the link in step. The status link uses the same guard as the other
 * foreign keys: once the ElementStatus reference is loaded or assigned, writing ElementStatus_ID
 * throws. Every column setter raises its events only when the value actually changes.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Elements")]
	public partial class Element : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Element_ID;
		
		private int _ElementStatus_ID;
		
		/// <summary>
		/// The NVarChar lengths are database limits. The setters here do not check them.
		/// </summary>
		private string _Element_Code;
		
		private string _Element_Name;
		
		private string _Element_Info;
		
		private EntityRef<ElementStatus> _ElementStatus;
		
		private EntitySet<HozObject> _HozObjects;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnElement_IDChanging(int value);
		partial void OnElement_IDChanged();
		partial void OnElementStatus_IDChanging(int value);
		partial void OnElementStatus_IDChanged();
		partial void OnElement_CodeChanging(string value);
		partial void OnElement_CodeChanged();
		partial void OnElement_NameChanging(string value);
		partial void OnElement_NameChanged();
		partial void OnElement_InfoChanging(string value);
		partial void OnElement_InfoChanged();
		#endregion
		
		public Element()
		{
			// The attach and detach callbacks run when an item is added to or removed from this
			// set. Area's BorderPoints set has no such callbacks.
			this._HozObjects = new EntitySet<HozObject>(new Action<HozObject>(this.attach_HozObjects), new Action<HozObject>(this.detach_HozObjects));
			this._ElementStatus = default(EntityRef<ElementStatus>);
			OnCreated();
		}
		
		/// <summary>
		/// Identity key, assigned by the database and read back after insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Element_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnElement_IDChanging(value);
					this.SendPropertyChanging();
					this._Element_ID = value;
					this.SendPropertyChanged("Element_ID");
					this.OnElement_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ElementStatus_ID", DbType="Int NOT NULL")]
		public int ElementStatus_ID
		{
			get
			{
				return this._ElementStatus_ID;
			}
			set
			{
				if ((this._ElementStatus_ID != value))
				{
					// Throws ForeignKeyReferenceAlreadyHasValueException so the raw ID cannot
					// drift from a status that is already assigned or loaded.
					if (this._ElementStatus.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnElementStatus_IDChanging(value);
					this.SendPropertyChanging();
					this._ElementStatus_ID = value;
					this.SendPropertyChanged("ElementStatus_ID");
					this.OnElementStatus_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Element_Code", DbType="NVarChar(250)")]
		public string Element_Code
		{
			get
			{
				return this._Element_Code;
			}
			set
			{
				// String != compares contents, so assigning an equal string held in a different
				// instance raises no events.
				if ((this._Element_Code != value))
				{
					this.OnElement_CodeChanging(value);
					this.SendPropertyChanging();
					this._Element_Code = value;
					this.SendPropertyChanged("Element_Code");
					this.OnElement_CodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Element_Name", DbType="NVarChar(250)")]
		public string Element_Name
		{
			get
			{
				return this._Element_Name;
			}
			set
			{
				if ((this._Element_Name != value))
				{
					this.OnElement_NameChanging(value);
					this.SendPropertyChanging();
					this._Element_Name = value;
					this.SendPropertyChanged("Element_Name");
					this.OnElement_NameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Element_Info", DbType="NVarChar(2000)")]
		public string Element_Info
		{
			get
			{
				return this._Element_Info;
			}
			set
			{
				if ((this._Element_Info != value))
				{
					this.OnElement_InfoChanging(value);
					this.SendPropertyChanging();
					this._Element_Info = value;
					this.SendPropertyChanged("Element_Info");
					this.OnElement_InfoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ElementStatus_Element", Storage="_ElementStatus", ThisKey="ElementStatus_ID", OtherKey="ElementStatus_ID", IsForeignKey=true)]
		public ElementStatus ElementStatus
		{
			get
			{
				return this._ElementStatus.Entity;
			}
			set
			{
				ElementStatus previousValue = this._ElementStatus.Entity;
				// ElementStatus keeps no collection of elements, so unlike Area.SystemCoordinate
				// this setter updates only this side.
				if (((previousValue != value) 
							|| (this._ElementStatus.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._ElementStatus.Entity = value;
					if ((value != null))
					{
						// The key is copied into the field directly, because going through
						// ElementStatus_ID would throw now that the reference holds a value.
						this._ElementStatus_ID = value.ElementStatus_ID;
					}
					else
					{
						// Assigning null sets ElementStatus_ID to 0.
						this._ElementStatus_ID = default(int);
					}
					this.SendPropertyChanged("ElementStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Element_HozObject", Storage="_HozObjects", ThisKey="Element_ID", OtherKey="Element_ID")]
		public EntitySet<HozObject> HozObjects
		{
			get
			{
				return this._HozObjects;
			}
			set
			{
				this._HozObjects.Assign(value);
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
		
		private void attach_HozObjects(HozObject entity)
		{
			// PropertyChanging is raised on this element first, and then this element is assigned
			// to the added object's Element property.
			this.SendPropertyChanging();
			entity.Element = this;
		}
		
		private void detach_HozObjects(HozObject entity)
		{
			// Removal assigns null to the object's Element property.
			this.SendPropertyChanging();
			entity.Element = null;
		}
	}
}
