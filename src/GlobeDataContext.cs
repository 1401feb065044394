/*
 * Gives LINQ to SQL access to the GlobeRSU database, with typed tables for fuel controllers,
 * sensors, sensor types, areas, elements and related records, and wrappers for several database
 * functions. Each constructor passes a connection and a mapping source to DataContext and then
 * calls the OnCreated hook. Table properties return queryable tables that run SQL only when
 * enumerated. The function wrappers pass their own method metadata, so LINQ to SQL can read the
 * function name and parameter types from the attributes.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Reflection;
using System.Linq;

namespace Navigator.Brivetia.Services.FuelFunctions
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="GlobeRSU")]
	public partial class GlobeDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// One AttributeMappingSource is shared by every instance built without an explicit mapping
		/// source. It reads table and column mapping from the attributes on the entity classes.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

    /// <summary>
    /// Partial hook run at the end of every constructor. It does nothing unless another part of
    /// this partial class gives it a body.
    /// </summary>
    partial void OnCreated();

    /// <summary>
    /// Uses the built-in connection string with integrated Windows security, so the running account
    /// needs access to the database.
    /// </summary>
    public GlobeDataContext()
        : base("Data Source=dbserver.example;Initial Catalog=GlobeRSU;Integrated Security=True", mappingSource)
    {
        OnCreated();
    }
    public GlobeDataContext(string connection)
        : base(connection, mappingSource)
    {
        OnCreated();
    }

    /// <summary>
    /// Takes an existing connection object instead of a connection string.
    /// </summary>
    public GlobeDataContext(System.Data.IDbConnection connection)
			: base(connection, mappingSource)
		{
			OnCreated();
		}

    /// <summary>
    /// The mappingSource parameter hides the static field, so this overload and the next use the
    /// caller's mapping instead of the shared attribute mapping.
    /// </summary>
    public GlobeDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource)
        : base(connection, mappingSource)
    {
        OnCreated();
    }

		public GlobeDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Each table property calls GetTable for its entity type. Queries built on it reach the
		/// database only when enumerated, and inserts or deletes on it are sent by SubmitChanges.
		/// </summary>
		public System.Data.Linq.Table<FuelController> FuelControllers
		{
			get
			{
				return this.GetTable<FuelController>();
			}
		}
		
		public System.Data.Linq.Table<FuelSensor> FuelSensors
		{
			get
			{
				return this.GetTable<FuelSensor>();
			}
		}
		
		public System.Data.Linq.Table<SensorFuelLLS> SensorFuelLLS
		{
			get
			{
				return this.GetTable<SensorFuelLLS>();
			}
		}
		
		public System.Data.Linq.Table<SensorFuelADUT> SensorFuelADUTs
		{
			get
			{
				return this.GetTable<SensorFuelADUT>();
			}
		}
		
		public System.Data.Linq.Table<FuelSensorType> FuelSensorTypes
		{
			get
			{
				return this.GetTable<FuelSensorType>();
			}
		}
		
		public System.Data.Linq.Table<Area> Areas
		{
			get
			{
				return this.GetTable<Area>();
			}
		}
		
		public System.Data.Linq.Table<Element> Elements
		{
			get
			{
				return this.GetTable<Element>();
			}
		}
		
		public System.Data.Linq.Table<ElementStatus> ElementStatus
		{
			get
			{
				return this.GetTable<ElementStatus>();
			}
		}
		
		public System.Data.Linq.Table<BorderPoint> BorderPoints
		{
			get
			{
				return this.GetTable<BorderPoint>();
			}
		}
		
		public System.Data.Linq.Table<SystemCoordinate> SystemCoordinates
		{
			get
			{
				return this.GetTable<SystemCoordinate>();
			}
		}
		
		public System.Data.Linq.Table<HozObject> HozObjects
		{
			get
			{
				return this.GetTable<HozObject>();
			}
		}

    /// <summary>
    /// ExecuteMethodCall reads this method's FunctionAttribute through GetCurrentMethod, calls the
    /// scalar function with the arguments and casts ReturnValue, so a database NULL comes back as
    /// null. Because the function is composable, it can also appear inside LINQ queries, where it
    /// becomes part of the SQL.
    /// </summary>
    [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.Car_GetElementIDByGarageNumber", IsComposable = true)]
    public int? Car_GetElementIDByGarageNumber([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(32)")] string p_GarageNumber)
    {
        return ((int?)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_GarageNumber).ReturnValue));
    }

    [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.Car_GetElementIDBySourceNumber", IsComposable = true)]
    public int? Car_GetElementIDBySourceNumber([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int? p_SourceNumber)
    {
        return ((int?)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_SourceNumber).ReturnValue));
    }

    [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.Car_GetSourceByGarageNumberExt", IsComposable = true)]
    public int? Car_GetSourceByGarageNumberExt([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(32)")] string p_GarageNumber, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(32)")] string p_Login)
    {
        return ((int?)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_GarageNumber, p_Login).ReturnValue));
    }

    /// <summary>
    /// Returns the function's string result, or null when the database returns NULL.
    /// </summary>
    [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.GetPropertyValue", IsComposable = true)]
    public string GetPropertyValue([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int? p_ElementID, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(250)")] string p_PropertyCode)
    {
        return ((string)(this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ElementID, p_PropertyCode).ReturnValue));
    }

    /// <summary>
    /// CreateMethodCallQuery builds a composable IQueryable over the table-valued function. The
    /// function runs only when the result is enumerated, and further filtering is added to the same
    /// SQL.
    /// </summary>
    [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.Access_SelectEntitiesByCodeExt", IsComposable = true)]
    public IQueryable<Access_SelectEntitiesByCodeExtResult> Access_SelectEntitiesByCodeExt([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(32)")] string p_Login, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(250)")] string p_EntityCode)
    {
        return this.CreateMethodCallQuery<Access_SelectEntitiesByCodeExtResult>(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_Login, p_EntityCode);
    }

    [global::System.Data.Linq.Mapping.FunctionAttribute(Name = "dbo.Access_SelectRelationEntitiesByCode", IsComposable = true)]
    public IQueryable<Access_SelectRelationEntitiesByCodeResult> Access_SelectRelationEntitiesByCode([global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(32)")] string p_Login, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "NVarChar(250)")] string p_EntityCode, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType = "Int")] int? p_HighElementID)
    {
        return this.CreateMethodCallQuery<Access_SelectRelationEntitiesByCodeResult>(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_Login, p_EntityCode, p_HighElementID);
    }
}
}
