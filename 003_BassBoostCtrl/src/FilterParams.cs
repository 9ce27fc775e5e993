namespace BassBoostCtrl
{
    /// <summary> Class for passing filter parameters through an event. </summary>
    public class FilterParams
    {
        public int FilterType; // Enum FilterType
        public int FilterModel; // Enum FilterModel
        public double LPFc; // Low pass cutoff frequency (Hz)
        public double HPFc; // High pass cutoff frequency (Hz)
        public int LPOrd; // Low pass filter order.
        public int HPOrd; // High pass filter order.
        public bool InvertPhase;
        ///////////////////////////////////////
        public FilterParams()
        {
            FilterType = 0;
            // -1 stays as the value until a model is chosen. The cutoffs and orders start at 0,
            // and nothing here checks their ranges.
            FilterModel = -1;
            LPFc = 0.0;
            HPFc = 0.0;
            LPOrd = 0;
            HPOrd = 0;
            InvertPhase = false;
        }
    }
}
