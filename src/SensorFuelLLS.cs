/*
 * Maps rows of dbo.SensorFuelLLS for LINQ to SQL, each pairing a Fuel amount with a Value, both
 * Decimal(22,10), for the sensor named by FuelSensor_ID. That sensor can be chosen either by the
 * raw ID or through the FuelSensor reference. The _FuelSensor EntityRef rules between the two:
 * once it is loaded or assigned, only the reference may change the link, and the reference setter
 * keeps the ID in step. Other setters call the Changing hook, raise PropertyChanging, store the
 * value, raise PropertyChanged and call the Changed hook, and skip all of it when the value is
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SensorFuelLLS")]
	public partial class SensorFuelLLS : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One instance with an empty name is reused for every PropertyChanging event on every
		/// object of this class.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _SensorFuelLLS_ID;
		
		private int _FuelSensor_ID;
		
		private decimal _SensorFuelLLS_Fuel;
		
		private decimal _SensorFuelLLS_Value;
		
		private EntityRef<FuelSensor> _FuelSensor;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnSensorFuelLLS_IDChanging(int value);
		partial void OnSensorFuelLLS_IDChanged();
		partial void OnFuelSensor_IDChanging(int value);
		partial void OnFuelSensor_IDChanged();
		partial void OnSensorFuelLLS_FuelChanging(decimal value);
		partial void OnSensorFuelLLS_FuelChanged();
		partial void OnSensorFuelLLS_ValueChanging(decimal value);
		partial void OnSensorFuelLLS_ValueChanged();
		#endregion
		
		public SensorFuelLLS()
		{
			// The reference starts with no sensor and counts as neither loaded nor assigned, which
			// is what lets FuelSensor_ID be set directly on a new object.
			this._FuelSensor = default(EntityRef<FuelSensor>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorFuelLLS_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SensorFuelLLS_ID
		{
			get
			{
				return this._SensorFuelLLS_ID;
			}
			set
			{
				if ((this._SensorFuelLLS_ID != value))
				{
					this.OnSensorFuelLLS_IDChanging(value);
					this.SendPropertyChanging();
					this._SensorFuelLLS_ID = value;
					this.SendPropertyChanged("SensorFuelLLS_ID");
					this.OnSensorFuelLLS_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelSensor_ID", DbType="Int NOT NULL")]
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
					// Throws ForeignKeyReferenceAlreadyHasValueException when a sensor is already
					// loaded or assigned, because the ID and the reference would otherwise
					// disagree; change FuelSensor instead.
					if (this._FuelSensor.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnFuelSensor_IDChanging(value);
					this.SendPropertyChanging();
					this._FuelSensor_ID = value;
					this.SendPropertyChanged("FuelSensor_ID");
					this.OnFuelSensor_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorFuelLLS_Fuel", DbType="Decimal(22,10) NOT NULL")]
		public decimal SensorFuelLLS_Fuel
		{
			get
			{
				return this._SensorFuelLLS_Fuel;
			}
			set
			{
				if ((this._SensorFuelLLS_Fuel != value))
				{
					this.OnSensorFuelLLS_FuelChanging(value);
					this.SendPropertyChanging();
					this._SensorFuelLLS_Fuel = value;
					this.SendPropertyChanged("SensorFuelLLS_Fuel");
					this.OnSensorFuelLLS_FuelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorFuelLLS_Value", DbType="Decimal(22,10) NOT NULL")]
		public decimal SensorFuelLLS_Value
		{
			get
			{
				return this._SensorFuelLLS_Value;
			}
			set
			{
				if ((this._SensorFuelLLS_Value != value))
				{
					this.OnSensorFuelLLS_ValueChanging(value);
					this.SendPropertyChanging();
					this._SensorFuelLLS_Value = value;
					this.SendPropertyChanged("SensorFuelLLS_Value");
					this.OnSensorFuelLLS_ValueChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FuelSensor_SensorFuelLLS", Storage="_FuelSensor", ThisKey="FuelSensor_ID", OtherKey="FuelSensor_ID", IsForeignKey=true)]
		public FuelSensor FuelSensor
		{
			get
			{
				return this._FuelSensor.Entity;
			}
			set
			{
				FuelSensor previousValue = this._FuelSensor.Entity;
				// When nothing was loaded or assigned yet, the body runs even for the same value
				// or null, so the first assignment always takes effect.
				if (((previousValue != value) 
							|| (this._FuelSensor.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._FuelSensor.Entity = value;
					if ((value != null))
					{
						// Copies the sensor's current ID straight into the field, without the
						// FuelSensor_ID setter's check, hooks or event. For example, a sensor with
						// ID 12 gives 12, a sensor not yet inserted gives 0, and null also gives
						// 0.
						this._FuelSensor_ID = value.FuelSensor_ID;
					}
					else
					{
						this._FuelSensor_ID = default(int);
					}
					// Only a FuelSensor change is announced, even though the stored FuelSensor_ID
					// may have changed too.
					this.SendPropertyChanged("FuelSensor");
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
