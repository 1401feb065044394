/*
 * Maps rows of dbo.SensorFuelADUT for LINQ to SQL, tying four decimal readings (fuel, input,
 * output, power) to one fuel sensor through FuelSensor_ID. That link can be set either by the raw
 * ID or by the FuelSensor reference, and the _FuelSensor EntityRef decides which is allowed. Once
 * the reference holds a loaded or assigned sensor, the ID setter throws, and the reference setter
 * writes the sensor's ID into the key field itself. Every other setter calls the Changing hook,
 * raises PropertyChanging, stores the value, raises PropertyChanged and calls the Changed hook,
 * and skips all of it when the value is unchanged.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SensorFuelADUT")]
	public partial class SensorFuelADUT : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by all instances and properties; its empty name tells PropertyChanging listeners
		/// only that something is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _SensorFuelADUT_ID;
		
		private int _FuelSensor_ID;
		
		private decimal _SensorFuelADUT_Fuel;
		
		private decimal _SensorFuelADUT_Input;
		
		private decimal _SensorFuelADUT_Output;
		
		private decimal _SensorFuelADUT_Power;
		
		private EntityRef<FuelSensor> _FuelSensor;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnSensorFuelADUT_IDChanging(int value);
		partial void OnSensorFuelADUT_IDChanged();
		partial void OnFuelSensor_IDChanging(int value);
		partial void OnFuelSensor_IDChanged();
		partial void OnSensorFuelADUT_FuelChanging(decimal value);
		partial void OnSensorFuelADUT_FuelChanged();
		partial void OnSensorFuelADUT_InputChanging(decimal value);
		partial void OnSensorFuelADUT_InputChanged();
		partial void OnSensorFuelADUT_OutputChanging(decimal value);
		partial void OnSensorFuelADUT_OutputChanged();
		partial void OnSensorFuelADUT_PowerChanging(decimal value);
		partial void OnSensorFuelADUT_PowerChanged();
		#endregion
		
		public SensorFuelADUT()
		{
			// A default EntityRef holds no sensor and counts as neither loaded nor assigned, so
			// FuelSensor_ID stays settable until the FuelSensor setter first runs.
			this._FuelSensor = default(EntityRef<FuelSensor>);
			OnCreated();
		}
		
		/// <summary>
		/// Database-generated identity that LINQ to SQL copies back into this field after an
		/// insert; it reads 0 on an object not yet submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorFuelADUT_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SensorFuelADUT_ID
		{
			get
			{
				return this._SensorFuelADUT_ID;
			}
			set
			{
				if ((this._SensorFuelADUT_ID != value))
				{
					this.OnSensorFuelADUT_IDChanging(value);
					this.SendPropertyChanging();
					this._SensorFuelADUT_ID = value;
					this.SendPropertyChanged("SensorFuelADUT_ID");
					this.OnSensorFuelADUT_IDChanged();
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
					// Once the reference is loaded or assigned, changing only the ID would leave
					// the two disagreeing, so this throws. Change the link through FuelSensor
					// instead.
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
		
		/// <summary>
		/// Decimal(22,10) keeps 10 digits after the point and 12 before it (22 − 10); Input, Output
		/// and Power below use the same type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorFuelADUT_Fuel", DbType="Decimal(22,10) NOT NULL")]
		public decimal SensorFuelADUT_Fuel
		{
			get
			{
				return this._SensorFuelADUT_Fuel;
			}
			set
			{
				if ((this._SensorFuelADUT_Fuel != value))
				{
					this.OnSensorFuelADUT_FuelChanging(value);
					this.SendPropertyChanging();
					this._SensorFuelADUT_Fuel = value;
					this.SendPropertyChanged("SensorFuelADUT_Fuel");
					this.OnSensorFuelADUT_FuelChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorFuelADUT_Input", DbType="Decimal(22,10) NOT NULL")]
		public decimal SensorFuelADUT_Input
		{
			get
			{
				return this._SensorFuelADUT_Input;
			}
			set
			{
				if ((this._SensorFuelADUT_Input != value))
				{
					this.OnSensorFuelADUT_InputChanging(value);
					this.SendPropertyChanging();
					this._SensorFuelADUT_Input = value;
					this.SendPropertyChanged("SensorFuelADUT_Input");
					this.OnSensorFuelADUT_InputChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorFuelADUT_Output", DbType="Decimal(22,10) NOT NULL")]
		public decimal SensorFuelADUT_Output
		{
			get
			{
				return this._SensorFuelADUT_Output;
			}
			set
			{
				if ((this._SensorFuelADUT_Output != value))
				{
					this.OnSensorFuelADUT_OutputChanging(value);
					this.SendPropertyChanging();
					this._SensorFuelADUT_Output = value;
					this.SendPropertyChanged("SensorFuelADUT_Output");
					this.OnSensorFuelADUT_OutputChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SensorFuelADUT_Power", DbType="Decimal(22,10) NOT NULL")]
		public decimal SensorFuelADUT_Power
		{
			get
			{
				return this._SensorFuelADUT_Power;
			}
			set
			{
				if ((this._SensorFuelADUT_Power != value))
				{
					this.OnSensorFuelADUT_PowerChanging(value);
					this.SendPropertyChanging();
					this._SensorFuelADUT_Power = value;
					this.SendPropertyChanged("SensorFuelADUT_Power");
					this.OnSensorFuelADUT_PowerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="FuelSensor_SensorFuelADUT", Storage="_FuelSensor", ThisKey="FuelSensor_ID", OtherKey="FuelSensor_ID", IsForeignKey=true)]
		public FuelSensor FuelSensor
		{
			get
			{
				return this._FuelSensor.Entity;
			}
			set
			{
				FuelSensor previousValue = this._FuelSensor.Entity;
				// The body also runs when the value is unchanged, as long as nothing has been
				// loaded or assigned yet, so even a first assignment of null is stored and zeroes
				// the ID.
				if (((previousValue != value) 
							|| (this._FuelSensor.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					this._FuelSensor.Entity = value;
					if ((value != null))
					{
						// The key field is written directly, bypassing the FuelSensor_ID setter
						// with its check, hooks and events. A sensor whose FuelSensor_ID is 7
						// gives 7, and null gives 0. The ID is read at this moment, so a sensor
						// still at 0 yields 0. Nothing else on the sensor object is touched.
						this._FuelSensor_ID = value.FuelSensor_ID;
					}
					else
					{
						this._FuelSensor_ID = default(int);
					}
					// Only FuelSensor is announced here, although the stored FuelSensor_ID may
					// have changed as well.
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
