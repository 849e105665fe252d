/*
 * Finds an integer in a closed range that approximately minimizes a caller-supplied function,
 * using golden-section search. The search runs on a unit interval of alpha values, and ZFunc maps
 * each alpha to an integer argument in [x_minimum, x_maximum] before the function is called. The
 * result is the minimum only when the function has a single dip over the range.
 */
using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class ZFunc
    {
        public ZFunc(int x_minimum, int x_maximum, double d_k)
        {
            XMin = x_minimum;
            XMax = x_maximum;
            DK = d_k;
        }

        private int XMin { get; }
        private int XMax { get; }
        private double DK { get; }

        /// <summary>
        /// The value is truncated and then clamped. With XMin 10 and XMax 20, an alpha of 0.382
        /// gives 10 + 3.82 → 13, so nearby alphas can evaluate the same integer.
        /// </summary>
        public int Eval(double alpha)
        {
            return Math.Max(XMin, Math.Min(XMax, (int)(XMin + DK * alpha)));
        }
    }

    public static class GoldenSectionSearch
    {
        /// <summary>
        /// RHO is about 0.382 and ONEMINUSRHO about 0.618. Reusing one interior point on each pass
        /// depends on this exact ratio.
        /// </summary>
        static double RHO = (3.0 - Math.Sqrt(5.0)) / 2.0;
        static double ONEMINUSRHO = 1.0 - RHO;
        public static int Search(int x_minimum, int x_maximum, Func<int, double> eval_function, double tolerance = 1e-2, int maximum_iterations = 100)
        {
            // This function evaluates "Left Bound" and "Right Bound" For a relative unit interval.
            // It evaluates the parameter passed to the eval_function passed as a parameter.
            // Golden section search is based on the fibbonacci numbers sequence

            double left_bound_alpha_distance_from_origin = 0;
            double right_bound_alpha_distance_from_origin = 1;
            double d_k = x_maximum - x_minimum;

            ZFunc z_func = new ZFunc(x_minimum, x_maximum, d_k);

            left_bound_alpha_distance_from_origin = 0;
            right_bound_alpha_distance_from_origin = 1;
            double distance_from_right_bound_alpha = RHO * right_bound_alpha_distance_from_origin;
            double distance_from_left_bound_alpha = ONEMINUSRHO * right_bound_alpha_distance_from_origin;
            double f_right_bound = eval_function(z_func.Eval(distance_from_right_bound_alpha));
            double f_left_bound = eval_function(z_func.Eval(distance_from_left_bound_alpha));
            int iter;
            // Each pass narrows the bracket by a factor of about 0.618 with one new call to
            // eval_function. With the default tolerance of 1e-2, the loop stops after 10 passes,
            // since 0.618^10 ≈ 0.008.
            for (iter = 0; (Math.Abs(right_bound_alpha_distance_from_origin - left_bound_alpha_distance_from_origin) > tolerance) && (iter < maximum_iterations); iter++)
            {
                // A lower value at the RHO point puts the minimum left of the 1−RHO point, so the
                // right bound moves there and the old RHO point becomes the upper interior point.
                // Ties, including two alphas that hit the same integer, take the else branch.
                if (f_right_bound < f_left_bound)
                {
                    right_bound_alpha_distance_from_origin = distance_from_left_bound_alpha;
                    distance_from_left_bound_alpha = distance_from_right_bound_alpha;
                    f_left_bound = f_right_bound;
                    distance_from_right_bound_alpha = left_bound_alpha_distance_from_origin + RHO * (right_bound_alpha_distance_from_origin - left_bound_alpha_distance_from_origin);
                    f_right_bound = eval_function(z_func.Eval(distance_from_right_bound_alpha));
                }
                else
                {
                    left_bound_alpha_distance_from_origin = distance_from_right_bound_alpha;
                    distance_from_right_bound_alpha = distance_from_left_bound_alpha;
                    f_right_bound = f_left_bound;
                    distance_from_left_bound_alpha = left_bound_alpha_distance_from_origin + ONEMINUSRHO * (right_bound_alpha_distance_from_origin - left_bound_alpha_distance_from_origin);
                    f_left_bound = eval_function(z_func.Eval(distance_from_left_bound_alpha));
                } // if (f_right_bound < f_left_bound)
            } // for (iter = 0; (Math.Abs(right_bound_alpha_distance_from_origin - left_bound_alpha_distance_from_origin) > tolerance) && (iter < maximum_iterations); iter++)
            int estimation = 0;
            // Returns whichever interior point scored lower, preferring the 1−RHO point on a tie.
            if (f_right_bound < f_left_bound)
            {
                estimation = z_func.Eval(distance_from_right_bound_alpha);
            }
            else
            {
                estimation = z_func.Eval(distance_from_left_bound_alpha);
            }
            return estimation;
        }
    }
}
