/*
 * Linear interpolation at one fixed x. The constructor finds the neighbouring sample indices in
 * input_x through InterpolationUtilities and precomputes the blend weights. ProcessPoint then
 * applies those weights to any y array of the same length, so one instance serves many y series
 * that share an x axis.
 */
using System;

namespace Brimerel.QUASANIX.Common.SignalProcessing
{
    public class Interpolate1D
    {
        int _input_size;
        int _lower_index;
        int _upper_index;
        bool _use_default_y;

        float _alpha;
        float _oneminus_alpha;

        public float ProcessPoint(float[] input_y)
        {
            if (input_y.Length != _input_size)
            {
                throw new ArgumentException(
                                string.Format("Input y has size {0} != input x size {1}",
                                                  input_y.Length, _input_size)
                                );
            }
        
            float result = input_y[_lower_index];

            // At an edge or exact, so use the default value
            if (_use_default_y)
            {
                return result;
            }

            float higher_y = input_y[_upper_index];

            result = _alpha * higher_y + _oneminus_alpha * result;

            return result;
        }

        public Interpolate1D(float[] input_x, float desired_x)
        {
            _input_size = input_x.Length;

            _upper_index =
                InterpolationUtilities.GetUpperIndex(input_x, desired_x);

            _lower_index =   
                InterpolationUtilities.GetLowerIndex(input_x, desired_x);

            // At an edge or exact, so use the default value
            float lower_x = input_x[_lower_index];
            float upper_x = input_x[_upper_index];

            // When both indices coincide or their x values nearly match, no weights are computed
            // and ProcessPoint returns the lower sample; this also avoids dividing by a zero span.
            _use_default_y = (_upper_index == _lower_index ||
                        Utilities.NearlyEqual(lower_x, upper_x, 1e-8)
                        );

            if (_use_default_y==false)
            {
                float delta_x = Math.Abs(desired_x - lower_x);
                float total = Math.Abs(upper_x - lower_x);

                // Example: lower_x 1.0, upper_x 2.0 and desired 1.25 give alpha 0.25, so the
                // result is 0.25 of the upper y plus 0.75 of the lower y.
                _alpha = delta_x / total;
                _oneminus_alpha = 1.0f - _alpha;
            }

        }
    }
}
