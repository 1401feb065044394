namespace Navigator.Brivetia.Services.FuelFunctions
{
    /// <summary>
    /// Pairs a fuel reading with the trend that leads to it: State is 0 for a fall, 1 for a stable
    /// level and 2 for a rise.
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
