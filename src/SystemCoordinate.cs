/*
 * Maps a row of dbo.SystemCoordinates to a LINQ to SQL entity with code, name, info, enable,
 * standart, unit and work-unit columns, and gives it a one-to-many set of Area rows. Each scalar
 * setter follows the same sequence: ignore an equal value, call the partial Changing hook, raise
 * PropertyChanging, write the field, raise PropertyChanged with the property name, then call the
 * Changed hook. The constructor builds the Areas set with attach and detach callbacks. Adding an
 * Area then points its SystemCoordinate at this object, and removing one clears that reference.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
namespace Navigator.Brivetia.Services.FuelFunctions
{
  	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SystemCoordinates")]
	public partial class SystemCoordinate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every SystemCoordinate; its empty property name tells PropertyChanging
		/// listeners only that the object is changing, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _SystemCoordinate_ID;
		
		private string _SystemCoordinate_Code;
		
		private string _SystemCoordinate_Name;
		
		private string _SystemCoordinate_Info;
		
		private System.Nullable<int> _SystemCoordinate_Enable;
		
		private string _SystemCoordinate_Standart;
		
		private string _SystemCoordinate_Unit;
		
		private string _SystemCoordinate_WorkUnit;
		
		/// <summary>
		/// Holds the Areas whose SystemCoordinate_ID matches this entity's key, per the association
		/// mapping. It is created once, and the Areas setter replaces its contents rather than the
		/// instance.
		/// </summary>
		private EntitySet<Area> _Areas;
		
    		#region Extensibility Method Definitions
    		/// <summary>
    		/// These are partial hooks, and a call to one with no implementing declaration does
    		/// nothing. OnCreated runs last in the constructor, after Areas exists.
    		/// </summary>
    		partial void OnCreated();
    		partial void OnSystemCoordinate_IDChanging(int value);
    		partial void OnSystemCoordinate_IDChanged();
    		partial void OnSystemCoordinate_CodeChanging(string value);
    		partial void OnSystemCoordinate_CodeChanged();
    		partial void OnSystemCoordinate_NameChanging(string value);
    		partial void OnSystemCoordinate_NameChanged();
    		partial void OnSystemCoordinate_InfoChanging(string value);
    		partial void OnSystemCoordinate_InfoChanged();
    		partial void OnSystemCoordinate_EnableChanging(System.Nullable<int> value);
    		partial void OnSystemCoordinate_EnableChanged();
    		partial void OnSystemCoordinate_StandartChanging(string value);
    		partial void OnSystemCoordinate_StandartChanged();
    		partial void OnSystemCoordinate_UnitChanging(string value);
    		partial void OnSystemCoordinate_UnitChanged();
    		partial void OnSystemCoordinate_WorkUnitChanging(string value);
    		partial void OnSystemCoordinate_WorkUnitChanged();
    		#endregion
    
		public SystemCoordinate()
		{
			// Wiring the callbacks here, at construction, ensures they are in place before any
			// Area can be added through this set.
			this._Areas = new EntitySet<Area>(new Action<Area>(this.attach_Areas), new Action<Area>(this.detach_Areas));
			OnCreated();
		}
		
		/// <summary>
		/// Identity primary key generated by the database; AutoSync.OnInsert copies the new value
		/// back after an insert, so a new, unsaved object reads 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_ID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnSystemCoordinate_IDChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_ID = value;
					this.SendPropertyChanged("SystemCoordinate_ID");
					this.OnSystemCoordinate_IDChanged();
				}
			}
		}
		
		/// <summary>
		/// Both code and name map to NVarChar(250) columns. Null is a valid value, and null
		/// compares equal to null, so setting null twice raises the events only once.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_Code", DbType="NVarChar(250)")]
		public string SystemCoordinate_Code
		{
			get
			{
				return this._SystemCoordinate_Code;
			}
			set
			{
				if ((this._SystemCoordinate_Code != value))
				{
					this.OnSystemCoordinate_CodeChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_Code = value;
					this.SendPropertyChanged("SystemCoordinate_Code");
					this.OnSystemCoordinate_CodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_Name", DbType="NVarChar(250)")]
		public string SystemCoordinate_Name
		{
			get
			{
				return this._SystemCoordinate_Name;
			}
			set
			{
				if ((this._SystemCoordinate_Name != value))
				{
					this.OnSystemCoordinate_NameChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_Name = value;
					this.SendPropertyChanged("SystemCoordinate_Name");
					this.OnSystemCoordinate_NameChanged();
				}
			}
		}
		
		/// <summary>
		/// Info maps to the wider NVarChar(2000) column, as Standart does.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_Info", DbType="NVarChar(2000)")]
		public string SystemCoordinate_Info
		{
			get
			{
				return this._SystemCoordinate_Info;
			}
			set
			{
				if ((this._SystemCoordinate_Info != value))
				{
					this.OnSystemCoordinate_InfoChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_Info = value;
					this.SendPropertyChanged("SystemCoordinate_Info");
					this.OnSystemCoordinate_InfoChanged();
				}
			}
		}
		
		/// <summary>
		/// The != on Nullable&lt;int&gt; treats null and a value as different, so a change from 5
		/// to null goes through the full notification sequence.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_Enable", DbType="Int")]
		public System.Nullable<int> SystemCoordinate_Enable
		{
			get
			{
				return this._SystemCoordinate_Enable;
			}
			set
			{
				if ((this._SystemCoordinate_Enable != value))
				{
					this.OnSystemCoordinate_EnableChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_Enable = value;
					this.SendPropertyChanged("SystemCoordinate_Enable");
					this.OnSystemCoordinate_EnableChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_Standart", DbType="NVarChar(2000)")]
		public string SystemCoordinate_Standart
		{
			get
			{
				return this._SystemCoordinate_Standart;
			}
			set
			{
				if ((this._SystemCoordinate_Standart != value))
				{
					this.OnSystemCoordinate_StandartChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_Standart = value;
					this.SendPropertyChanged("SystemCoordinate_Standart");
					this.OnSystemCoordinate_StandartChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_Unit", DbType="NVarChar(250)")]
		public string SystemCoordinate_Unit
		{
			get
			{
				return this._SystemCoordinate_Unit;
			}
			set
			{
				if ((this._SystemCoordinate_Unit != value))
				{
					this.OnSystemCoordinate_UnitChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_Unit = value;
					this.SendPropertyChanged("SystemCoordinate_Unit");
					this.OnSystemCoordinate_UnitChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SystemCoordinate_WorkUnit", DbType="NVarChar(250)")]
		public string SystemCoordinate_WorkUnit
		{
			get
			{
				return this._SystemCoordinate_WorkUnit;
			}
			set
			{
				if ((this._SystemCoordinate_WorkUnit != value))
				{
					this.OnSystemCoordinate_WorkUnitChanging(value);
					this.SendPropertyChanging();
					this._SystemCoordinate_WorkUnit = value;
					this.SendPropertyChanged("SystemCoordinate_WorkUnit");
					this.OnSystemCoordinate_WorkUnitChanged();
				}
			}
		}
		
		/// <summary>
		/// Assign replaces the set's contents with the given items instead of swapping the
		/// EntitySet, so the attach and detach callbacks run for each Area added or removed.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SystemCoordinate_Area", Storage="_Areas", ThisKey="SystemCoordinate_ID", OtherKey="SystemCoordinate_ID")]
		public EntitySet<Area> Areas
		{
			get
			{
				return this._Areas;
			}
			set
			{
				this._Areas.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before each scalar write and also from the Areas callbacks, so a change in the
		/// set is reported as a change of this object.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new event args on each call, carrying the changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when an Area is added to the set, pointing that Area's SystemCoordinate at this
		/// object.
		/// </summary>
		private void attach_Areas(Area entity)
		{
			this.SendPropertyChanging();
			entity.SystemCoordinate = this;
		}
		
		/// <summary>
		/// Runs when an Area leaves the set and clears its SystemCoordinate; the Area itself is not
		/// deleted here.
		/// </summary>
		private void detach_Areas(Area entity)
		{
			this.SendPropertyChanging();
			entity.SystemCoordinate = null;
		}
	}
}
