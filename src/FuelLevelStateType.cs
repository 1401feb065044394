namespace Navigator.Brivetia.Services.FuelFunctions
{
    /// <summary>
    /// Pairs a fuel reading with an integer state; the values State may take are not defined in
    /// this file.
    /// </summary>
    public class FuelLevelStateType
    {
        private FuelLevelType fuelLevel;
        public FuelLevelType FuelLevel
        {
            get { return fuelLevel; }
            set { fuelLevel = value; }
        }

        private int state;
        public int State
        {
            get { return state; }
            set { state = value; }
        }
    }
}
