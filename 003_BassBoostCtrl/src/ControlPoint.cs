namespace BassBoostCtrl 
{
    /// <summary> Control points(2D positions) for drawing and interacting with filter model. </summary>
    public class ControlPoint
    {
        /// <summary>
        /// The same log-frequency convention as the x vectors passed to
        /// EqFilter.EvaluateTransferFunction.
        /// </summary>
        public double X; // Logarithm of frequency
        public double Y; // Amplitude in dB
        /// <summary>
        /// -1 from the default constructor marks a point that has not been assigned an ID.
        /// </summary>
        public int ID;
        ///////////////////////////////////////////////////////////
        public ControlPoint() { X = Y = 0.0; ID = -1; }
        ///////////////////////////////////////////////////////////
        public ControlPoint(double x, double y, int id)
        {
            X = x;
            Y = y;
            ID = id;
        }
    }
}
