/*
 * Maps rows of dbo.FuelSensorTypes for LINQ to SQL as an identity key plus an optional code of up
 * to 250 characters. Each setter does nothing when the new value equals the old one. Otherwise it
 * calls the partial Changing hook, raises PropertyChanging, stores the value, raises
 * PropertyChanged with the property's name and calls the partial Changed hook, in that order, so
 * change tracking hears of the change before it happens.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.FuelSensorTypes")]
	public partial class FuelSensorType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// listeners learn only that the object is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FuelSensorType_ID;
		
		private string _FuelSensorType_Code;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnFuelSensorType_IDChanging(int value);
		partial void OnFuelSensorType_IDChanged();
		partial void OnFuelSensorType_CodeChanging(string value);
		partial void OnFuelSensorType_CodeChanged();
		#endregion
		
		public FuelSensorType()
		{
			OnCreated();
		}
		
		/// <summary>
		/// The database fills this key on insert and LINQ to SQL copies it back into the field
		/// afterwards, so a new object reads 0 until it has been submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelSensorType_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnFuelSensorType_IDChanging(value);
					this.SendPropertyChanging();
					this._FuelSensorType_ID = value;
					this.SendPropertyChanged("FuelSensorType_ID");
					this.OnFuelSensorType_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FuelSensorType_Code", DbType="NVarChar(250)")]
		public string FuelSensorType_Code
		{
			get
			{
				return this._FuelSensorType_Code;
			}
			set
			{
				if ((this._FuelSensorType_Code != value))
				{
					this.OnFuelSensorType_CodeChanging(value);
					this.SendPropertyChanging();
					this._FuelSensorType_Code = value;
					this.SendPropertyChanged("FuelSensorType_Code");
					this.OnFuelSensorType_CodeChanged();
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
