/*
 * Maps a row of dbo.ElementStatus: an identity key and a code string. Element refers to it through
 * ElementStatus_ID. There is no collection of elements on this side, so linking an element never
 * changes this object. Both setters do nothing on an equal value; otherwise they call the Changing
 * hook, raise PropertyChanging, store the value, raise PropertyChanged and call the Changed hook.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ElementStatus")]
	public partial class ElementStatus : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ElementStatus_ID;
		
		private string _ElementStatus_Code;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnElementStatus_IDChanging(int value);
		partial void OnElementStatus_IDChanged();
		partial void OnElementStatus_CodeChanging(string value);
		partial void OnElementStatus_CodeChanged();
		#endregion
		
		public ElementStatus()
		{
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns this identity key, and AutoSync.OnInsert copies it back after
		/// insert. Element.ElementStatus reads the key from here when the two are linked.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ElementStatus_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnElementStatus_IDChanging(value);
					this.SendPropertyChanging();
					this._ElementStatus_ID = value;
					this.SendPropertyChanged("ElementStatus_ID");
					this.OnElementStatus_IDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ElementStatus_Code", DbType="NVarChar(250)")]
		public string ElementStatus_Code
		{
			get
			{
				return this._ElementStatus_Code;
			}
			set
			{
				// Comparison is by string contents, so setting the same code again raises no
				// events.
				if ((this._ElementStatus_Code != value))
				{
					this.OnElementStatus_CodeChanging(value);
					this.SendPropertyChanging();
					this._ElementStatus_Code = value;
					this.SendPropertyChanged("ElementStatus_Code");
					this.OnElementStatus_CodeChanged();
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
