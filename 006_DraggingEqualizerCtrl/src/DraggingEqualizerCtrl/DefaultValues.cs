/*
 * Keeps the shared starting settings of the equalizer controls as public static fields: axis
 * ranges and view windows, slide-bar limits with their minimum handle gap and snap distance,
 * filter and sample counts, and a bandwidth table chosen by a byte index. The horizontal and
 * vertical slide bars read the XBAR and YBAR groups as the defaults of their dependency
 * properties.
 */
namespace DraggingEqualizerCtrl
{
    public class DefaultValues
    {
        public DefaultValues()
        {
        }
        public static bool DEFAULT_XLOGSCALE_VALUE = true;
        public static double DEFAULT_XMIN_VALUE = 20;
        public static double DEFAULT_XMAX_VALUE = 20000;
        public static double DEFAULT_XMINVIEW_VALUE = 20;
        public static double DEFAULT_XMAXVIEW_VALUE = 20000;
        public static double DEFAULT_XTHR_VALUE = 1.0;

        public static bool DEFAULT_YLOGSCALE_VALUE = false;
        public static double DEFAULT_YMIN_VALUE = -12.0;
        public static double DEFAULT_YMAX_VALUE = 12.0;
        public static double DEFAULT_YMINVIEW_VALUE = -12;
        public static double DEFAULT_YMAXVIEW_VALUE = 12;
        public static double DEFAULT_YTHR_VALUE = 4.0;

        /// <summary>
        /// In each bar group Lo equals Min and Hi equals Max, so a new bar starts out spanning its
        /// whole range. These fields are not readonly, but the slide bars copy them into property
        /// metadata when their types initialize, so assigning them later does not change those
        /// defaults.
        /// </summary>
        public static double DEFAULT_XBAR_LO_VALUE = 1.301029995663981;
        public static double DEFAULT_XBAR_HI_VALUE = 4.301029995663981;
        public static double DEFAULT_XBAR_MIN_VALUE = 1.301029995663981;
        public static double DEFAULT_XBAR_MAX_VALUE = 4.301029995663981;
        public static double DEFAULT_XBAR_THR_VALUE = 1.0;
        public static double DEFAULT_XBAR_SNAP_VALUE = 0.05;

        public static double DEFAULT_YBAR_LO_VALUE = -12;
        public static double DEFAULT_YBAR_HI_VALUE = 12;
        public static double DEFAULT_YBAR_MIN_VALUE = -12.0;
        public static double DEFAULT_YBAR_MAX_VALUE = 12;
        public static double DEFAULT_YBAR_THR_VALUE = 4;
        public static double DEFAULT_YBAR_SNAP_VALUE = 0.5;

        public static int BANK_FILTERS = 10;
        public static int PINPOINTS = 10;
        public static double INTERPOLATION_THRESHOLD_DB = 1.0;
        public static int SKETCH_SAMPLING_POINTS = 0x200;
        public static double SHELVING_S_PARAM = 1.0;

        /// <summary>
        /// Bandwidth is a byte index from 0x00 to 0x17 into EQ_BANDWIDTH_VALUES, and the default
        /// sits at the minimum index.
        /// </summary>
        public static byte DEFAULT_EQ_BANDWIDTH = 0x00;
        public static byte DEFAULT_MAX_EQ_BANDWIDTH = 0x17;
        public static byte DEFAULT_MIN_EQ_BANDWIDTH = 0x00;

        /// <summary>
        /// The twenty-four entries step by 0.02, so index n maps to 0.02 * (n + 1); for example
        /// 0x0A gives 0.22 and 0x17 gives 0.48.
        /// </summary>
        public static double[] EQ_BANDWIDTH_VALUES = new double[] {   //0x00  0x01  0x02  0x03  0x04  0x05  0x06  0x07  0x08  0x09  0x0A  0x0B  
                                                                        0.02, 0.04, 0.06, 0.08, 0.1, 0.12, 0.14, 0.16, 0.18,  0.2,  0.22, 0.24,  // min
                                                                        0.26, 0.28,  0.3, 0.32, 0.34, 0.36, 0.38,  0.4, 0.42, 0.44, 0.46, 0.48   // max
                                                                        //0x0C  0x0D  0x0E  0x0F  0x10  0x11  0x12  0x13  0x14  0x15  0x16  0x17  
                                                            };

    }
}
