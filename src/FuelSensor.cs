/*
 * Maps a row of dbo.FuelSensors: a port code and serial number, plus required links to a
 * FuelController and a FuelSensorType. Each link is held twice, as a raw int key and as an
 * EntityRef, and the two are kept consistent. The key setter throws once the reference is loaded
 * or assigned, while the reference setter copies the key from the entity it receives, or 0 for
 * null. The reference setters change only this object and make no call on the controller or sensor
 * type. Column setters skip equal values; otherwise they run the hook, PropertyChanging, the
 * store, PropertyChanged and the hook.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FuelSensors")]
	public partial class FuelSensor : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FuelSensor_ID;
		
		private int _FuelController_ID;
		
		private int _FuelSensorType_ID;
		
		/// <summary>
		/// Port code and serial number are strings of up to 32 characters in the database. Nothing
		/// here checks their format or length.
		/// </summary>
		private string _FuelSensor_PortCode;
		
		private string _FuelSensor_SerialNumber;
		
		private EntityRef<FuelController> _FuelController;
		
		private EntityRef<FuelSensorType> _FuelSensorType;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnFuelSensor_IDChanging(int value);
		partial void OnFuelSensor_IDChanged();
		partial void OnFuelController_IDChanging(int value);
		partial void OnFuelController_IDChanged();
		partial void OnFuelSensorType_IDChanging(int value);
		partial void OnFuelSensorType_IDChanged();
		partial void OnFuelSensor_PortCodeChanging(string value);
		partial void OnFuelSensor_PortCodeChanged();
		partial void OnFuelSensor_SerialNumberChanging(string value);
		partial void OnFuelSensor_SerialNumberChanged();
		#endregion
		
		public FuelSensor()
		{
			// Default EntityRef values start unloaded and unassigned, which is what lets the key
			// setters run until a reference is set or loaded.
			this._FuelController = default(EntityRef<FuelController>);
			this._FuelSensorType = default(EntityRef<FuelSensorType>);
			OnCreated();
		}
		
		/// <summary>
		/// Identity key, filled in by the database on insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelSensor_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int FuelSensor_ID
		{
			get
			{
				return this._FuelSensor_ID;
			}
			set
			{
				if ((this._FuelSensor_ID != value))
				{
					this.OnFuelSensor_IDChanging(value);
					this.SendPropertyChanging();
					this._FuelSensor_ID = value;
					this.SendPropertyChanged("FuelSensor_ID");
					this.OnFuelSensor_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelController_ID", DbType="Int NOT NULL")]
		public int FuelController_ID
		{
			get
			{
				return this._FuelController_ID;
			}
			set
			{
				if ((this._FuelController_ID != value))
				{
					// Changing the controller key after the reference is loaded or assigned throws
					// ForeignKeyReferenceAlreadyHasValueException, since the two would no longer
					// match.
					if (this._FuelController.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFuelController_IDChanging(value);
					this.SendPropertyChanging();
					this._FuelController_ID = value;
					this.SendPropertyChanged("FuelController_ID");
					this.OnFuelController_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelSensorType_ID", DbType="Int NOT NULL")]
		public int FuelSensorType_ID
		{
			get
			{
				return this._FuelSensorType_ID;
			}
			set
			{
				if ((this._FuelSensorType_ID != value))
				{
					// The sensor type has the same guard: set the key before the reference, never
					// after it.
					if (this._FuelSensorType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFuelSensorType_IDChanging(value);
					this.SendPropertyChanging();
					this._FuelSensorType_ID = value;
					this.SendPropertyChanged("FuelSensorType_ID");
					this.OnFuelSensorType_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelSensor_PortCode", DbType="NVarChar(32)")]
		public string FuelSensor_PortCode
		{
			get
			{
				return this._FuelSensor_PortCode;
			}
			set
			{
				if ((this._FuelSensor_PortCode != value))
				{
					this.OnFuelSensor_PortCodeChanging(value);
					this.SendPropertyChanging();
					this._FuelSensor_PortCode = value;
					this.SendPropertyChanged("FuelSensor_PortCode");
					this.OnFuelSensor_PortCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelSensor_SerialNumber", DbType="NVarChar(32)")]
		public string FuelSensor_SerialNumber
		{
			get
			{
				return this._FuelSensor_SerialNumber;
			}
			set
			{
				if ((this._FuelSensor_SerialNumber != value))
				{
					this.OnFuelSensor_SerialNumberChanging(value);
					this.SendPropertyChanging();
					this._FuelSensor_SerialNumber = value;
					this.SendPropertyChanged("FuelSensor_SerialNumber");
					this.OnFuelSensor_SerialNumberChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FuelController_FuelSensor", Storage="_FuelController", ThisKey="FuelController_ID", OtherKey="FuelController_ID", IsForeignKey=true)]
		public FuelController FuelController
		{
			get
			{
				return this._FuelController.Entity;
			}
			set
			{
				FuelController previousValue = this._FuelController.Entity;
				// The body runs on a real change, and also on the first assignment to an unloaded
				// reference even when that equals the current null. For example, assigning null to
				// a new sensor marks the reference as assigned, after which changing
				// FuelController_ID throws.
				if (((previousValue != value) 
							|| (this._FuelController.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._FuelController.Entity = value;
					if ((value != null))
					{
						// Writing the field directly skips the key setter, which would throw now,
						// along with its Changing and Changed hooks.
						this._FuelController_ID = value.FuelController_ID;
					}
					else
					{
						// A null controller leaves FuelController_ID at 0.
						this._FuelController_ID = default(int);
					}
					this.SendPropertyChanged("FuelController");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FuelSensorType_FuelSensor", Storage="_FuelSensorType", ThisKey="FuelSensorType_ID", OtherKey="FuelSensorType_ID", IsForeignKey=true)]
		public FuelSensorType FuelSensorType
		{
			get
			{
				return this._FuelSensorType.Entity;
			}
			set
			{
				FuelSensorType previousValue = this._FuelSensorType.Entity;
				if (((previousValue != value) 
							|| (this._FuelSensorType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._FuelSensorType.Entity = value;
					if ((value != null))
					{
						// The sensor type key is copied the same way, and becomes 0 for null.
						this._FuelSensorType_ID = value.FuelSensorType_ID;
					}
					else
					{
						this._FuelSensorType_ID = default(int);
					}
					this.SendPropertyChanged("FuelSensorType");
				}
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
				// Each PropertyChanged call gets a new argument that carries the property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
