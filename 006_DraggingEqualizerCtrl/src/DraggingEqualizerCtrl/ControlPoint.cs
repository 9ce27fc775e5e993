/*
 * Holds one point as public X and Y doubles with an integer ID; the parameterless constructor
 * gives the origin with ID -1.
 */
namespace DraggingEqualizerCtrl
{
    /// <summary>
    /// コントロールポイント
    /// </summary>
    public class ControlPoint
    {
        public double X;
        public double Y;
        public int ID;

        /// <summary>
        /// 初期化
        /// </summary>
        public ControlPoint()
        {
            X = Y = 0.0;
            ID = -1;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public ControlPoint(double x, double y, int id) 
        {
            X = x;
            Y = y;
            ID = id;
        }
    }
}
