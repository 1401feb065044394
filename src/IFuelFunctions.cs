/*
 * Declares the fuel operations an implementation offers: reading fuel level history for a time
 * range, DoMediaFilter with an aperture size, DoZeroFilter, event scanning with either of two
 * parameter sets and a speed limit, and connecting to two databases. With no access modifier, the
 * interface is internal to its assembly.
 */
using System;
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.FuelFunctions
{
	interface IFuelFunctions
	{
		List<FuelLevelType> GetFuelHistory(DateTime From, DateTime To);
		List<FuelLevelType> DoMediaFilter(List<FuelLevelType> FuelHistory, int ApertureSize);
		List<FuelLevelType> DoZeroFilter(List<FuelLevelType> FuelHistory);
		ScanFuelType GetFuelEvents(List<FuelLevelType> FuelHistory, FuelMeaningParamSet Params, int SpeedLimit);
		ScanFuelType GetFuelEvents(List<FuelLevelType> FuelHistory, ScanFuel1MeaningParamSet Params, int SpeedLimit);
		bool ConnectToDataBases(string GlobeDB_ConnectionString, string UniversalDB_ConnectionString);
	}
}
