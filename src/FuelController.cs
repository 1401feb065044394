/*
 * Maps a row of dbo.FuelControllers with an identity key and an integer serial number. FuelSensor
 * points to it by FuelController_ID. This class holds no set of sensors, so assigning a controller
 * to a sensor changes only the sensor. Setters raise change events only when the value differs.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FuelControllers")]
	public partial class FuelController : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FuelController_ID;
		
		/// <summary>
		/// The serial number here is a required int, whereas FuelSensor stores its own serial as
		/// NVarChar(32).
		/// </summary>
		private int _FuelController_SerialNumber;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnFuelController_IDChanging(int value);
		partial void OnFuelController_IDChanged();
		partial void OnFuelController_SerialNumberChanging(int value);
		partial void OnFuelController_SerialNumberChanged();
		#endregion
		
		public FuelController()
		{
			OnCreated();
		}
		
		/// <summary>
		/// FuelSensor.FuelController copies this value into the sensor's FuelController_ID when the
		/// controller is assigned. A controller not yet inserted therefore passes 0 until the
		/// insert fills the key in.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelController_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnFuelController_IDChanging(value);
					this.SendPropertyChanging();
					this._FuelController_ID = value;
					this.SendPropertyChanged("FuelController_ID");
					this.OnFuelController_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelController_SerialNumber", DbType="Int NOT NULL")]
		public int FuelController_SerialNumber
		{
			get
			{
				return this._FuelController_SerialNumber;
			}
			set
			{
				if ((this._FuelController_SerialNumber != value))
				{
					this.OnFuelController_SerialNumberChanging(value);
					this.SendPropertyChanging();
					this._FuelController_SerialNumber = value;
					this.SendPropertyChanged("FuelController_SerialNumber");
					this.OnFuelController_SerialNumberChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			// Listeners receive the shared empty-name argument, so the changing property is not
			// named.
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
