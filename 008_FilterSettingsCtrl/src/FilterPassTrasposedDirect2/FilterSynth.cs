/*
 * Computes per-section coefficients for a cascade of up to two second-order sections from a filter
 * type, order, corner frequency and sample rate. The one public method first clamps the order to
 * 1..4 and the normalized angle to a fixed range. It then walks the sections, keeping a running
 * count of the order still to build. That count decides whether a section is second order, first
 * order or pass-through. Damping and section frequency come from the static Bessel or
 * Linkwitz-Riley tables (indexed by order and section), the Butterworth formula, or 1/Q. The
 * result is returned as interleaved float triples.
 */
namespace FilterPassTrasposedDirect2
{
    using System;

    /// <summary>
    /// Passed to the method as an int; its values select the damping and frequency source for each
    /// section.
    /// </summary>
    public enum filter_type_e
    {
        variable_q = 0,
        butterworth = 1,
        linkwitz_riley = 2,
        bessel = 3
    }

    /// <summary>
    /// Selects how a Bessel corner is rescaled: the three table-based modes multiply for low pass
    /// and divide for high pass, while time_delay divides by 2π.
    /// </summary>
    public enum bessel_norm_e
    {
        phase_match = 0,
        time_delay = 1,
        minus_3dB = 2,
        minus_6dB = 3,
        unnormalized = 4
    }

    public static class FilterSynth
    {
        /// <summary>
        /// Returns 3 * pair floats, which is 6 here. Each triple is fa1, qb0 and a1. qb0 is the
        /// cosine of the section angle, and a1 is 1 for a second-order section, 0 for a first-order
        /// one, and -1 or 0 (inverted) for pass-through.
        /// </summary>
        public static float[] CalculateIntermediateVariables(
            int type,           // filter_type_e.variable_q, .butterworth, .linkwitz_riley or .bessel
            bool low_pass,      // True for low pass (high pass if false).
            int order,          // Filter order (max is FILTERS).
            double frequency,   // Corner frequency (Hz) or dummy for bypass.
            double sample_rate, // Sample rate in Hz.
            bool bypass,        // True for bypass.
            bool invert,        // Invert.
            bool mute,          // Mute.
            double gain,        // Passband gain in dB.
            double q_factor)    // Q factor for quality.
        {
            int norm = (int)bessel_norm_e.phase_match;
            // Caps the order at 4, so pair = (4 + 1) / 2 = 2 sections, each covering up to second
            // order.
            int FILTERS = 4;
            // Constants
            double double_pi = 2.0 * Math.PI;
            double min_angle = double_pi * 5.208333333333333e-8;
            double max_angle = double_pi * 0.4583333333333333;

            int pair;
            if (type == (int)filter_type_e.variable_q)
            {
                // Variable Q always builds a single second-order section.
                order = 2;
            }
            else if (type == (int)filter_type_e.linkwitz_riley)
            {
                // Odd Linkwitz-Riley orders round up before clamping, e.g. 3 becomes 4, while 5
                // becomes 6 and is then clamped to 4.
                if ((order % 2) != 0)
                {
                    order++;
                }
            }

            if (order < 1)
            {
                order = 1;
            }
            if (order > FILTERS)
            {
                order = FILTERS;
            }

            // Normalizes the corner to radians per sample, e.g. 1000 Hz at 48000 Hz gives 0.1309.
            // The upper clamp is about 0.917π, keeping it below π.
            double angle = double_pi * frequency / sample_rate;
            if (angle < min_angle)
            {
                angle = min_angle;
            }

            if (angle > max_angle)
            {
                angle = max_angle;
            }
            int count = order;

            // Zero count sends every section down the pass-through branch.
            if (bypass)
            {
                count = 0;
            }

            pair = (FILTERS + 1) / 2;

            double[] fa1 = new double[pair];
            double[] a1 = new double[pair];
            double[] qb0 = new double[pair];

            float[] coefficients = new float[3 * pair];


            // Count falls by 2 per second-order section and 1 per first-order one. For order 3,
            // section 0 is second order and section 1 first order. For order 2, section 1 finds
            // count 0 and is pass-through.
            for (int section = 0; section < pair; section++)
            {
                // Handle section frequency for Bessel normalization.
                double omega = angle;
                if (type == (int)filter_type_e.bessel)
                {
                    if (norm == (int)bessel_norm_e.phase_match)
                    {
                        if (low_pass)
                        {
                            // Order is already 1..4 here, so the table index stays inside the
                            // nine-entry arrays.
                            omega *= bessel_normalization_phase_match[order];
                        }
                        else
                        {
                            omega /= bessel_normalization_phase_match[order];
                        }
                    }
                    else if (norm == (int)bessel_norm_e.time_delay)
                    {
                        omega /= double_pi;
                    }
                    else if (norm == (int)bessel_norm_e.minus_3dB)
                    {
                        if (low_pass)
                        {
                            omega *= bessel_normalization_minus_3dB[order];
                        }
                        else
                        {
                            omega /= bessel_normalization_minus_3dB[order];
                        }
                    }
                    else if (norm == (int)bessel_norm_e.minus_6dB)
                    {
                        if (low_pass)
                        {
                            omega *= bessel_normalization_minus_6dB[order];
                        }
                        else
                        {
                            omega /= bessel_normalization_minus_6dB[order];
                        }
                    }
                }

                // Pass-through still fills qb0 so that every triple is populated.
                if (count == 0)             // Fall through for bypass.
                {
                    fa1[section] = 0;
                    qb0[section] = Math.Cos(omega);
                    a1[section] = invert ? 0 : -1;
                }
                else if (count == 1)        // First order section.
                {
                    if (type == (int)filter_type_e.bessel)
                    {
                        if (low_pass)
                        {
                            // This table is indexed by section, not order; for order 3 the
                            // first-order section is section 1, scaling by 2.3221853546. The
                            // result is re-clamped because the scaling can leave the range.
                            omega *= bessel_frequency_first_order[section];
                        }
                        else
                        {
                            omega /= bessel_frequency_first_order[section];
                        }

                        if (omega < min_angle)
                        {
                            omega = min_angle;
                        }
                        if (omega > max_angle)
                        {
                            omega = max_angle;
                        }
                    }

                    // Example: at omega = π/4, cos = sin = 0.7071, giving 0.4142 / -1 = -0.4142.
                    fa1[section] = (Math.Cos(omega) + Math.Sin(omega) - 1) /
                     (Math.Cos(omega) - Math.Sin(omega) - 1);
                    qb0[section] = Math.Cos(omega);
                    a1[section] = 0;
                    count--;
                }
                else    // Second order section.
                {
                    double damping;
                    if (type == (int)filter_type_e.variable_q)
                    {
                        // Example: Q 0.7071 gives damping 1.4142.
                        damping = 1 / q_factor;
                    }
                    else if (type == (int)filter_type_e.bessel)
                    {
                        // Bessel damping and frequency rows are picked by order and columns by
                        // section.
                        damping = bessel_damping[order, section];
                        if (low_pass)
                        {
                            omega *= bessel_frequency[order, section];
                        }
                        else
                        {
                            omega /= bessel_frequency[order, section];
                        }
                        if (omega < min_angle)
                        {
                            omega = min_angle;
                        }
                        if (omega > max_angle)
                        {
                            omega = max_angle;
                        }
                    }
                    else if ((type == (int)filter_type_e.butterworth) || (type ==
                     (int)filter_type_e.linkwitz_riley))
                    {
                        // Linkwitz-Riley reads row order / 2, so order 4 uses 1.4142 for both
                        // sections. Butterworth for order 4 gives 2 sin(3π/8) = 1.8478 for section
                        // 0 and 2 sin(π/8) = 0.7654 for section 1. For order 2 it gives 2 sin(π/4)
                        // = 1.4142.
                        damping = (type == (int)filter_type_e.linkwitz_riley) ?
                         linkwitz_riley_damping[order / 2, section] :
                         2 * Math.Sin(Math.PI * (1 + 2 * (order / 2 - 1 - section)) /
                         (2 * order));
                    }
                    else
                    {
                        damping = 0;
                    }

                    // Example: damping 1.4142 and omega 0.1309 give sin 0.1305, so (2 - 0.1846) /
                    // (2 + 0.1846) = 0.8310. The sign flips once omega passes π/2.
                    fa1[section] = (2 - damping * Math.Sin(omega)) / (2 + damping *
                     Math.Sin(omega));
                    if (omega > (Math.PI / 2))
                    {
                        fa1[section] = -fa1[section];
                    }
                    qb0[section] = Math.Cos(omega);
                    a1[section] = 1;
                    count -= 2;
                }
            }


            // Interleave the coefficients of each section.
            for (int i = 0; i < pair; i++)
            {
                // Values narrow from double to float as they are packed section by section.
                coefficients[i * 3 + 0] = (float)fa1[i];
                coefficients[i * 3 + 1] = (float)qb0[i];
                coefficients[i * 3 + 2] = (float)a1[i];
            }

            return coefficients;
        }


        /// <summary>
        /// Rows are indexed by order and columns by section; only the leading columns up to order /
        /// 2 are read for a given row.
        /// </summary>
        static double[,] bessel_damping = new double[9, 4] {
        {0, 0, 0, 0},
        {1, 0, 0, 0},
        {1.7320508076, 0, 0, 0},
        {1.4470803599, 0, 0, 0},
        {1.9159489237, 1.2414059301, 0, 0},
        {1.7745107195, 1.0911344114, 0, 0},
        {1.9595631418, 1.6361402521, 0.9772172032, 0},
        {1.8784433114, 1.5132682086, 0.8878963849, 0},
        {1.9763194659, 1.7869614419, 1.4067624418, 0.8158806765}};

        static double[,] bessel_frequency = new double[9, 4] {
        {0, 0, 0, 0},
        {1, 0, 0, 0},
        {1.7320508076, 0, 0, 0},
        {2.5415414011, 0, 0, 0},
        {3.0232649388, 3.3893657927, 0, 0},
        {3.7778936609, 4.2610228013, 0, 0},
        {4.3360270513, 4.5664891522, 5.1491771521, 0},
        {5.0662061498, 5.3792700335, 6.0495276805, 0},
        {5.6548408694, 5.8253532155, 6.2104149036, 6.9593116508}};

        /// <summary>
        /// Indexed by the section that holds the first-order part.
        /// </summary>
        static double[] bessel_frequency_first_order = new double[4] { 1, 2.3221853546, 3.6467385953, 4.9717868586 };

        /// <summary>
        /// Indexed by order, entry 0 included to keep the order as a direct index.
        /// </summary>
        static double[] bessel_normalization_phase_match = new double[9] { 0, 1, 0.5773502692, 0.4030076571, 0.3086066999,
    0.2496411504, 0.2093977333, 0.1802208568, 0.1581178777 };

        static double[] bessel_normalization_minus_3dB = new double[9] { 0, 1, 0.7344008871, 0.5695823537, 0.4730553190,
    0.4119616014, 0.3699052404, 0.3387852752, 0.3145032642 };

        static double[] bessel_normalization_minus_6dB = new double[9] { 0, 0.5773502692, 0.5058299712, 0.4124480612,  0.3464976033,
    0.3008282922, 0.2683441713, 0.2443748483, 0.2259597827 };

        /// <summary>
        /// Rows are indexed by order / 2, so order 2 reads row 1 and order 4 reads row 2.
        /// </summary>
        static double[,] linkwitz_riley_damping = new double[5, 4] {
        {0, 0, 0, 0},
        {2, 0, 0, 0},
        {1.4142135624, 1.4142135624, 0, 0},
        {2, 1, 1, 0},
        {1.847759065, 0.7653668647, 1.847759065, 0.7653668647}
        };
    }
}
