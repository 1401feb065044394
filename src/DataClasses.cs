#pragma warning disable 1591

namespace Navigator.Brivetia.Services.FuelFunctions
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Linq;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Names the database this mapping describes; the data context reads it together with the rest
	/// of the attribute mapping.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="UniversalRSU")]
	public class UniversalDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Static, so every context built through the first three constructors shares one mapping
		/// source, and the attribute metadata on these classes is read once and reused rather than
		/// per instance. The last two constructors accept a different source instead.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new System.Data.Linq.Mapping.AttributeMappingSource();

        /// <summary>
        /// Uses a connection string fixed in the class, so pointing at another server or catalog
        /// needs one of the overloads below.
        /// </summary>
        public UniversalDataContext() : 
				base("Data Source=dbserver.example;Initial Catalog=UniversalRSU;Integrated Security=True", mappingSource)
		{
		}
		
		/// <summary>
		/// The string is passed straight to DataContext, which accepts either a connection string
		/// or a database file path.
		/// </summary>
		public UniversalDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// Reuses a connection the caller already owns, for example to share it with other ADO.NET
		/// code or a transaction.
		/// </summary>
		public UniversalDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		/// <summary>
		/// This overload and the next let a caller supply another mapping source, such as an XML
		/// mapping, in place of the shared attribute one; that source then decides the mapping
		/// instead of the attributes here.
		/// </summary>
		public UniversalDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public UniversalDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		
		/// <summary>
		/// GetTable returns the context's table for the entity type. Queries built on it run only
		/// when enumerated, and the rows they return are tracked by this context so changes can be
		/// written back with SubmitChanges.
		/// </summary>
		public System.Data.Linq.Table<Position> Positions
		{
			get
			{
				return this.GetTable<Position>();
			}
		}
		
		/// <summary>
		/// Source rows are reachable here and also through Position.Source, and each Source's
		/// Positions set is loaded through the same association.
		/// </summary>
		public System.Data.Linq.Table<Source> Sources
		{
			get
			{
				return this.GetTable<Source>();
			}
		}

		/// <summary>
		/// The view classes declare no primary key column, so LINQ to SQL treats these tables as
		/// read-only: they can be queried, but inserting, updating or deleting through them fails
		/// at submit time.
		/// </summary>
		public System.Data.Linq.Table<ViewADUTFuelHistory> ViewADUTFuelHistories
		{
			get
			{
				return this.GetTable<ViewADUTFuelHistory>();
			}
		}

		/// <summary>
		/// Same read-only shape as the ADUT view, with its own measurement columns.
		/// </summary>
		public System.Data.Linq.Table<ViewKDUTFuelHistory> ViewKDUTFuelHistories
		{
			get
			{
				return this.GetTable<ViewKDUTFuelHistory>();
			}
		}
		
		/// <summary>
		/// IsComposable marks dbo.Fuel_SelectHistory as a table-valued function, so the returned
		/// query can be extended with Where, OrderBy or joins and the whole expression runs on the
		/// server as one statement. Each nullable argument passed as null reaches the function as
		/// SQL NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.Fuel_SelectHistory", IsComposable=true)]
		public System.Linq.IQueryable<Fuel_SelectHistoryResult> Fuel_SelectHistory([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_SourceNumber, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(32)")] string p_PortCode, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> p_BeginPeriod, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> p_EndPeriod)
		{
			// CreateMethodCallQuery finds this method through reflection and reads its
			// FunctionAttribute and ParameterAttribute entries. The method's attributes and the
			// order of the four arguments must therefore match the database function's signature.
			// No SQL runs here; the query executes when it is enumerated.
			return this.CreateMethodCallQuery<Fuel_SelectHistoryResult>(this, ((MethodInfo)(System.Reflection.MethodInfo.GetCurrentMethod())), p_SourceNumber, p_PortCode, p_BeginPeriod, p_EndPeriod);
		}
	}

    /// <summary>
    /// Row of dbo.Positions. Implementing INotifyPropertyChanging lets the context keep an original
    /// copy of an entity only when PropertyChanging first fires, instead of copying every fetched
    /// row up front.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Positions")]
    public class Position : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// One shared instance with an empty property name serves every PropertyChanging call, so
        /// listeners learn that some property is about to change but not which one.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _Position_ID;

        private int _Position_ObjectStatus;

        private int _Position_GSMStatus;

        private int _Position_GPSStatus;

        private System.DateTime _Position_DateTime;


        /// <summary>
        /// Backing store for the foreign key, kept in step with _Source by the Source setter below.
        /// </summary>
        private System.Nullable<int> _Source_ID;

        private System.Nullable<int> _SnapShot_ID;

        /// <summary>
        /// Holds the related Source. With deferred loading the context fills it on the first read
        /// of Entity, and HasLoadedOrAssignedValue reports whether it has been loaded or assigned
        /// yet.
        /// </summary>
        private EntityRef<Source> _Source;

        public Position()
        {
            this._Source = default(EntityRef<Source>);
        }

        /// <summary>
        /// Identity primary key: IsDbGenerated leaves the value to the database, and
        /// AutoSync.OnInsert reads it back into the object after an insert, so a new Position shows
        /// 0 here until SubmitChanges.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_ID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Position_ID
        {
            get
            {
                return this._Position_ID;
            }
            set
            {
                // Skipping equal values keeps an unchanged assignment from raising events and
                // marking the entity as modified.
                if ((this._Position_ID != value))
                {
                    // Changing must fire before the field is written so the context can capture
                    // the old value, and Changed follows once the new one is stored. Each column
                    // setter in Position and Source keeps this same order.
                    this.SendPropertyChanging();
                    this._Position_ID = value;
                    this.SendPropertyChanged("Position_ID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_ObjectStatus", DbType = "Int NOT NULL")]
        public int Position_ObjectStatus
        {
            get
            {
                return this._Position_ObjectStatus;
            }
            set
            {
                if ((this._Position_ObjectStatus != value))
                {
                    this.SendPropertyChanging();
                    this._Position_ObjectStatus = value;
                    this.SendPropertyChanged("Position_ObjectStatus");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_GSMStatus", DbType = "Int NOT NULL")]
        public int Position_GSMStatus
        {
            get
            {
                return this._Position_GSMStatus;
            }
            set
            {
                if ((this._Position_GSMStatus != value))
                {
                    this.SendPropertyChanging();
                    this._Position_GSMStatus = value;
                    this.SendPropertyChanged("Position_GSMStatus");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_GPSStatus", DbType = "Int NOT NULL")]
        public int Position_GPSStatus
        {
            get
            {
                return this._Position_GPSStatus;
            }
            set
            {
                if ((this._Position_GPSStatus != value))
                {
                    this.SendPropertyChanging();
                    this._Position_GPSStatus = value;
                    this.SendPropertyChanged("Position_GPSStatus");
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a new Position not yet given a time holds DateTime.MinValue.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_DateTime", DbType = "DateTime NOT NULL")]
        public System.DateTime Position_DateTime
        {
            get
            {
                return this._Position_DateTime;
            }
            set
            {
                if ((this._Position_DateTime != value))
                {
                    this.SendPropertyChanging();
                    this._Position_DateTime = value;
                    this.SendPropertyChanged("Position_DateTime");
                }
            }
        }

        private decimal _Position_Latitude;

        /// <summary>
        /// Decimal(22,10) keeps 10 digits after the point and up to 12 before it; .NET decimal
        /// holds that range without rounding.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_Latitude", DbType = "Decimal(22,10) NOT NULL")]
        public decimal Position_Latitude
        {
            get
            {
                return this._Position_Latitude;
            }
            set
            {
                if ((this._Position_Latitude != value))
                {
                    this.SendPropertyChanging();
                    this._Position_Latitude = value;
                    this.SendPropertyChanged("Position_Latitude");
                }
            }
        }

        private decimal _Position_Longitude;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_Longitude", DbType = "Decimal(22,10) NOT NULL")]
        public decimal Position_Longitude
        {
            get
            {
                return this._Position_Longitude;
            }
            set
            {
                if ((this._Position_Longitude != value))
                {
                    this.SendPropertyChanging();
                    this._Position_Longitude = value;
                    this.SendPropertyChanged("Position_Longitude");
                }
            }
        }

        private int _Position_Direction;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_Direction", DbType = "Int NOT NULL")]
        public int Position_Direction
        {
            get
            {
                return this._Position_Direction;
            }
            set
            {
                if ((this._Position_Direction != value))
                {
                    this.SendPropertyChanging();
                    this._Position_Direction = value;
                    this.SendPropertyChanged("Position_Direction");
                }
            }
        }

        private int _Position_Speed;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_Speed", DbType = "Int NOT NULL")]
        public int Position_Speed
        {
            get
            {
                return this._Position_Speed;
            }
            set
            {
                if ((this._Position_Speed != value))
                {
                    this.SendPropertyChanging();
                    this._Position_Speed = value;
                    this.SendPropertyChanged("Position_Speed");
                }
            }
        }

        private int _Position_Flash;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Position_Flash", DbType = "Int NOT NULL")]
        public int Position_Flash
        {
            get
            {
                return this._Position_Flash;
            }
            set
            {
                if ((this._Position_Flash != value))
                {
                    this.SendPropertyChanging();
                    this._Position_Flash = value;
                    this.SendPropertyChanged("Position_Flash");
                }
            }
        }

        /// <summary>
        /// A null key means no linked source. Changing the key while Source is already loaded or
        /// assigned throws, because the raw key and the loaded object would then disagree. To move
        /// a position, set the Source property instead, which updates both.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_ID", DbType = "Int")]
        public System.Nullable<int> Source_ID
        {
            get
            {
                return this._Source_ID;
            }
            set
            {
                if ((this._Source_ID != value))
                {
                    if (this._Source.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._Source_ID = value;
                    this.SendPropertyChanged("Source_ID");
                }
            }
        }

        /// <summary>
        /// No association is mapped on this column, so setting it changes only the key value.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SnapShot_ID", DbType = "Int")]
        public System.Nullable<int> SnapShot_ID
        {
            get
            {
                return this._SnapShot_ID;
            }
            set
            {
                if ((this._SnapShot_ID != value))
                {
                    this.SendPropertyChanging();
                    this._SnapShot_ID = value;
                    this.SendPropertyChanged("SnapShot_ID");
                }
            }
        }

        /// <summary>
        /// Foreign-key end of the Source_Position association, paired with Source.Positions; both
        /// ends share the name so the context treats them as one relationship.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Source_Position", Storage = "_Source", ThisKey = "Source_ID", OtherKey = "Source_ID", IsForeignKey = true)]
        public Source Source
        {
            get
            {
                return this._Source.Entity;
            }
            set
            {
                // Reading Entity here may trigger a deferred load of the current source before it
                // is compared.
                Source previousValue = this._Source.Entity;
                // The second test lets an assignment through when the reference has never been
                // loaded or assigned, even if the value equals the null it currently reports.
                // Assigning null to an unloaded reference therefore still records an explicit
                // empty link and nulls the key.
                if (((previousValue != value)
                            || (this._Source.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before Remove because Remove calls
                        // Source.detach_Positions, which sets this property to null again. With
                        // Entity already null and the reference now marked assigned, that nested
                        // call finds nothing to change and returns without recursing.
                        this._Source.Entity = null;
                        previousValue.Positions.Remove(this);
                    }
                    // Likewise the new entity is stored before Add, whose attach_Positions
                    // callback assigns this same Source to the property again; the nested setter
                    // sees an equal, assigned value and exits.
                    this._Source.Entity = value;
                    if ((value != null))
                    {
                        value.Positions.Add(this);
                        // The key is copied from the source at this moment, so a Source not yet
                        // inserted still gives Source_ID 0 here.
                        this._Source_ID = value.Source_ID;
                    }
                    else
                    {
                        // Clearing the link also nulls the foreign key, so submitting saves the
                        // position with no source.
                        this._Source_ID = default(Nullable<int>);
                    }
                    this.SendPropertyChanged("Source");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a listener is attached; virtual so a subclass can add
        /// behaviour around notifications.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// A new PropertyChangedEventArgs is built per call because, unlike the changing event, it
        /// carries the property name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Row of dbo.Sources, the parent side of Source_Position; each source holds a set of the
    /// positions that refer to it by Source_ID.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.Sources")]
    public class Source : INotifyPropertyChanging, INotifyPropertyChanged
    {

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _Source_ID;

        private string _Source_Code;

        private int _Source_SerialNumber;

        private string _Source_Model;

        private string _Source_SubModel;

        private string _Source_Version;

        private System.DateTime _Source_DateTimeRegistration;

        private string _Source_Info;

        private int _Source_Activity;

        /// <summary>
        /// Child rows of this source; with deferred loading the set is filled from the database on
        /// its first enumeration.
        /// </summary>
        private EntitySet<Position> _Positions;

        public Source()
        {
            // The two callbacks run as positions are added to or removed from the set, and keep
            // each Position's Source reference and key in step with this collection.
            this._Positions = new EntitySet<Position>(new Action<Position>(this.attach_Positions), new Action<Position>(this.detach_Positions));
        }

        /// <summary>
        /// Identity key; Position rows copy this value into their Source_ID when they are linked.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_ID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Source_ID
        {
            get
            {
                return this._Source_ID;
            }
            set
            {
                if ((this._Source_ID != value))
                {
                    this.SendPropertyChanging();
                    this._Source_ID = value;
                    this.SendPropertyChanged("Source_ID");
                }
            }
        }

        /// <summary>
        /// The column is NOT NULL and mapped with CanBeNull=false, so a null left here cannot be
        /// saved.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_Code", DbType = "NVarChar(250) NOT NULL", CanBeNull = false)]
        public string Source_Code
        {
            get
            {
                return this._Source_Code;
            }
            set
            {
                if ((this._Source_Code != value))
                {
                    this.SendPropertyChanging();
                    this._Source_Code = value;
                    this.SendPropertyChanged("Source_Code");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_SerialNumber", DbType = "Int NOT NULL")]
        public int Source_SerialNumber
        {
            get
            {
                return this._Source_SerialNumber;
            }
            set
            {
                if ((this._Source_SerialNumber != value))
                {
                    this.SendPropertyChanging();
                    this._Source_SerialNumber = value;
                    this.SendPropertyChanged("Source_SerialNumber");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_Model", DbType = "NVarChar(32) NOT NULL", CanBeNull = false)]
        public string Source_Model
        {
            get
            {
                return this._Source_Model;
            }
            set
            {
                if ((this._Source_Model != value))
                {
                    this.SendPropertyChanging();
                    this._Source_Model = value;
                    this.SendPropertyChanged("Source_Model");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_SubModel", DbType = "NVarChar(32) NOT NULL", CanBeNull = false)]
        public string Source_SubModel
        {
            get
            {
                return this._Source_SubModel;
            }
            set
            {
                if ((this._Source_SubModel != value))
                {
                    this.SendPropertyChanging();
                    this._Source_SubModel = value;
                    this.SendPropertyChanged("Source_SubModel");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_Version", DbType = "NVarChar(32) NOT NULL", CanBeNull = false)]
        public string Source_Version
        {
            get
            {
                return this._Source_Version;
            }
            set
            {
                if ((this._Source_Version != value))
                {
                    this.SendPropertyChanging();
                    this._Source_Version = value;
                    this.SendPropertyChanged("Source_Version");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_DateTimeRegistration", DbType = "DateTime NOT NULL")]
        public System.DateTime Source_DateTimeRegistration
        {
            get
            {
                return this._Source_DateTimeRegistration;
            }
            set
            {
                if ((this._Source_DateTimeRegistration != value))
                {
                    this.SendPropertyChanging();
                    this._Source_DateTimeRegistration = value;
                    this.SendPropertyChanged("Source_DateTimeRegistration");
                }
            }
        }

        /// <summary>
        /// The only string column of this class that accepts null.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_Info", DbType = "NVarChar(2000)")]
        public string Source_Info
        {
            get
            {
                return this._Source_Info;
            }
            set
            {
                if ((this._Source_Info != value))
                {
                    this.SendPropertyChanging();
                    this._Source_Info = value;
                    this.SendPropertyChanged("Source_Info");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_Activity", DbType = "Int NOT NULL")]
        public int Source_Activity
        {
            get
            {
                return this._Source_Activity;
            }
            set
            {
                if ((this._Source_Activity != value))
                {
                    this.SendPropertyChanging();
                    this._Source_Activity = value;
                    this.SendPropertyChanged("Source_Activity");
                }
            }
        }

        /// <summary>
        /// Parent end of Source_Position: it has no IsForeignKey because the key column lives on
        /// Position.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Source_Position", Storage = "_Positions", ThisKey = "Source_ID", OtherKey = "Source_ID")]
        public EntitySet<Position> Positions
        {
            get
            {
                return this._Positions;
            }
            set
            {
                // Assign replaces the contents of the existing set instead of swapping the field,
                // so the same EntitySet and its attach and detach callbacks stay in place.
                this._Positions.Assign(value);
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

        /// <summary>
        /// Runs when a position enters Positions: raises this source's changing event, then sets
        /// the position's Source, whose setter copies Source_ID into the position.
        /// </summary>
        private void attach_Positions(Position entity)
        {
            this.SendPropertyChanging();
            entity.Source = this;
        }

        /// <summary>
        /// Runs when a position leaves Positions; setting its Source to null also nulls its
        /// Source_ID, leaving the row without a source.
        /// </summary>
        private void detach_Positions(Position entity)
        {
            this.SendPropertyChanging();
            entity.Source = null;
        }
    }



	/// <summary>
	/// Row shape of dbo.ViewADUTFuelHistory. With no primary key and no change events, instances
	/// are only filled by queries and carry values, and the setters just store them.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ViewADUTFuelHistory")]
	public class ViewADUTFuelHistory
	{
		
		private int _SnapShot_ID;
		
		private string _SnapShot_GUID;
		
		/// <summary>
		/// Nullable, unlike most columns here, so rows with no event time load as null rather than
		/// failing to materialize.
		/// </summary>
		private System.Nullable<System.DateTime> _BaseMeasure_EventTime;
		
		private int _BaseMeasure_DAC1;
		
		private int _BaseMeasure_DAC2;
		
		private int _BaseMeasure_DAC3;
		
		private int _BaseMeasure_DAC4;
		
		private int _BaseMeasure_DACPower;
		
		/// <summary>
		/// Same precision as Position_Latitude on Position, so values read here match the entity's
		/// without rounding.
		/// </summary>
		private decimal _Position_Latitude;
		
		private decimal _Position_Longitude;
		
		private int _Position_Speed;
		
		private int _Position_GPSStatus;

		/// <summary>
		/// Mapped as a plain nullable value with no association, so filtering by source compares
		/// this column directly.
		/// </summary>
		private System.Nullable<int> _Source_ID;

		public ViewADUTFuelHistory()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SnapShot_ID", DbType="Int NOT NULL")]
		public int SnapShot_ID
		{
			get
			{
				return this._SnapShot_ID;
			}
			set
			{
				// Keeps the equality guard but raises no events, since nothing tracks these
				// objects.
				if ((this._SnapShot_ID != value))
				{
					this._SnapShot_ID = value;
				}
			}
		}
		
		/// <summary>
		/// Mapped to string rather than Guid, so comparisons on it are text comparisons.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SnapShot_GUID", DbType="NVarChar(48) NOT NULL", CanBeNull=false)]
		public string SnapShot_GUID
		{
			get
			{
				return this._SnapShot_GUID;
			}
			set
			{
				if ((this._SnapShot_GUID != value))
				{
					this._SnapShot_GUID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaseMeasure_EventTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> BaseMeasure_EventTime
		{
			get
			{
				return this._BaseMeasure_EventTime;
			}
			set
			{
				if ((this._BaseMeasure_EventTime != value))
				{
					this._BaseMeasure_EventTime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaseMeasure_DAC1", DbType="Int NOT NULL")]
		public int BaseMeasure_DAC1
		{
			get
			{
				return this._BaseMeasure_DAC1;
			}
			set
			{
				if ((this._BaseMeasure_DAC1 != value))
				{
					this._BaseMeasure_DAC1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaseMeasure_DAC2", DbType="Int NOT NULL")]
		public int BaseMeasure_DAC2
		{
			get
			{
				return this._BaseMeasure_DAC2;
			}
			set
			{
				if ((this._BaseMeasure_DAC2 != value))
				{
					this._BaseMeasure_DAC2 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaseMeasure_DAC3", DbType="Int NOT NULL")]
		public int BaseMeasure_DAC3
		{
			get
			{
				return this._BaseMeasure_DAC3;
			}
			set
			{
				if ((this._BaseMeasure_DAC3 != value))
				{
					this._BaseMeasure_DAC3 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaseMeasure_DAC4", DbType="Int NOT NULL")]
		public int BaseMeasure_DAC4
		{
			get
			{
				return this._BaseMeasure_DAC4;
			}
			set
			{
				if ((this._BaseMeasure_DAC4 != value))
				{
					this._BaseMeasure_DAC4 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BaseMeasure_DACPower", DbType="Int NOT NULL")]
		public int BaseMeasure_DACPower
		{
			get
			{
				return this._BaseMeasure_DACPower;
			}
			set
			{
				if ((this._BaseMeasure_DACPower != value))
				{
					this._BaseMeasure_DACPower = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Latitude", DbType="Decimal(22,10) NOT NULL")]
		public decimal Position_Latitude
		{
			get
			{
				return this._Position_Latitude;
			}
			set
			{
				if ((this._Position_Latitude != value))
				{
					this._Position_Latitude = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Longitude", DbType="Decimal(22,10) NOT NULL")]
		public decimal Position_Longitude
		{
			get
			{
				return this._Position_Longitude;
			}
			set
			{
				if ((this._Position_Longitude != value))
				{
					this._Position_Longitude = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Speed", DbType="Int NOT NULL")]
		public int Position_Speed
		{
			get
			{
				return this._Position_Speed;
			}
			set
			{
				if ((this._Position_Speed != value))
				{
					this._Position_Speed = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_GPSStatus", DbType="Int NOT NULL")]
		public int Position_GPSStatus
		{
			get
			{
				return this._Position_GPSStatus;
			}
			set
			{
				if ((this._Position_GPSStatus != value))
				{
					this._Position_GPSStatus = value;
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_ID", DbType = "Int")]
        public System.Nullable<int> Source_ID
        {
            get
            {
                return this._Source_ID;
            }
            set
            {
                if ((this._Source_ID != value))
                {
                    this._Source_ID = value;
                }
            }
        }
	}
	
	/// <summary>
	/// Row shape of dbo.ViewKDUTFuelHistory, read-only like the ADUT view; its time column is NOT
	/// NULL, so every row carries a DateTime.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ViewKDUTFuelHistory")]
	public class ViewKDUTFuelHistory
	{
		
		private int _SnapShot_ID;
		
		private string _SnapShot_GUID;
		
		private System.DateTime _KDutMeasure_DateTime;
		
		private int _KDutMeasure_Serial;
		
		private int _KDutMeasure_LLS1;
		
		private int _KDutMeasure_LLS2;

        /// <summary>
        /// Nullable like the ADUT view's Source_ID, and likewise not tied to Source by an
        /// association.
        /// </summary>
        private System.Nullable<int> _Source_ID;
		
		public ViewKDUTFuelHistory()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SnapShot_ID", DbType="Int NOT NULL")]
		public int SnapShot_ID
		{
			get
			{
				return this._SnapShot_ID;
			}
			set
			{
				if ((this._SnapShot_ID != value))
				{
					this._SnapShot_ID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SnapShot_GUID", DbType="NVarChar(48) NOT NULL", CanBeNull=false)]
		public string SnapShot_GUID
		{
			get
			{
				return this._SnapShot_GUID;
			}
			set
			{
				if ((this._SnapShot_GUID != value))
				{
					this._SnapShot_GUID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KDutMeasure_DateTime", DbType="DateTime NOT NULL")]
		public System.DateTime KDutMeasure_DateTime
		{
			get
			{
				return this._KDutMeasure_DateTime;
			}
			set
			{
				if ((this._KDutMeasure_DateTime != value))
				{
					this._KDutMeasure_DateTime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KDutMeasure_Serial", DbType="Int NOT NULL")]
		public int KDutMeasure_Serial
		{
			get
			{
				return this._KDutMeasure_Serial;
			}
			set
			{
				if ((this._KDutMeasure_Serial != value))
				{
					this._KDutMeasure_Serial = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KDutMeasure_LLS1", DbType="Int NOT NULL")]
		public int KDutMeasure_LLS1
		{
			get
			{
				return this._KDutMeasure_LLS1;
			}
			set
			{
				if ((this._KDutMeasure_LLS1 != value))
				{
					this._KDutMeasure_LLS1 = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KDutMeasure_LLS2", DbType="Int NOT NULL")]
		public int KDutMeasure_LLS2
		{
			get
			{
				return this._KDutMeasure_LLS2;
			}
			set
			{
				if ((this._KDutMeasure_LLS2 != value))
				{
					this._KDutMeasure_LLS2 = value;
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Source_ID", DbType = "Int")]
        public System.Nullable<int> Source_ID
        {
            get
            {
                return this._Source_ID;
            }
            set
            {
                if ((this._Source_ID != value))
                {
                    this._Source_ID = value;
                }
            }
        }
	}
}
#pragma warning restore 1591
