using System;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class GaussFit
    {

        /// <summary>
        /// Smallest normal positive float; used as the lower bound for pivots and for the negative
        /// x^2 coefficient.
        /// </summary>
        static float FLT_MIN = 1.175494351E-38F;

        /// <summary>
        /// Two-sided 95% Student t values for 1 to 30 degrees of freedom; index is degrees minus
        /// one.
        /// </summary>
        static double[] g_student_t95 = new double[]{
			12.706,  4.303,  3.182,  2.776,  2.571,  2.447,  2.365,  2.306,  2.262,  2.228,
			2.201,  2.179,  2.16,  2.145,  2.131,  2.12,  2.11,  2.101,  2.093,  2.086,
			2.08,  2.074,  2.069,  2.064,  2.06,  2.056,  2.052,  2.048,  2.045,  2.042 };

        /// <summary>
        /// Fits ln(y) with a parabola, since a Gaussian's log is quadratic in x. Needs at least 3
        /// points and no zero y; negative y makes Math.Log return NaN.
        /// </summary>
        public void GaussianFit(double[] xArray, double[] yArray, out double mean, out double stdDev, out double confidence)
        {
            if ((xArray == null) || (yArray == null))
                throw new ArgumentNullException("Null array specified to Gaussian fit");
            if (xArray.Length < 3)
                throw new ArgumentException("Not enough data points for Gaussian fit");
            if (xArray.Length != yArray.Length)
                throw new ArgumentException("Gaussian fit input arrays have unequal length");

            double[] doubleLogYValues = new double[yArray.Length];

            for (int yValueIndex = 0; yValueIndex < yArray.Length; yValueIndex++)
            {
                if (yArray[yValueIndex] == 0.0)
                {
                    throw new ArgumentException("Y value for Gaussian fit was zero");
                }

                doubleLogYValues[yValueIndex] = Math.Log(yArray[yValueIndex]);
            }

            OriginalGaussianFit(xArray, doubleLogYValues, out mean, out stdDev, out confidence);
        }

        private void OriginalGaussianFit(double[] x, double[] ln_y, out double mean, out double stdDev, out double confidence)
        {
            long numPts = x.Length;
            long nmb;

            MatRegression fp = new MatRegression();

            // stdDev is the return type and must not be NULL. confidence is optional
            confidence = -1.0;

            // these will get set below. Set these to errors.
            mean = double.NaN;
            stdDev = double.NaN;

            // A parabola has 3 coefficients, so degrees of freedom are points minus 3; 3 points
            // give 0 and no confidence.
            nmb = numPts - 3;    // degrees of freedom

            HigherOrderRegression(x, ln_y, numPts, 2, ref fp);

            // The x^2 coefficient must be negative for a peak shape; otherwise the width would be
            // the root of a negative number.
            if (-fp.Coeff[2] < FLT_MIN)
                throw new Exception("Resulting b2 coefficient too small for Gaussian fit");

            double conf;

            // From ln y = c0 + c1 x + c2 x^2 the vertex is -c1/(2 c2) and sigma is sqrt(-1/(2
            // c2)); c1 = 4, c2 = -0.5 gives mean 4 and sigma 1.
            double mean0 = -0.5 * fp.Coeff[1] / fp.Coeff[2];
            stdDev = Math.Sqrt(-1.0 / (2.0 * fp.Coeff[2]));
            mean = mean0;

            if ((nmb > 0) && (Math.Abs(fp.Coeff[1]) > FLT_MIN))
            {
                double tempMean = fp.Residual / nmb;

                // Error propagation for the ratio c1/c2 using the fit's variance and the matrix
                // entries with the mean residual.
                conf = mean * mean * tempMean *
                    (fp.A[1, 1] / (fp.Coeff[1] * fp.Coeff[1]) + fp.A[2, 2] / (fp.Coeff[2] * fp.Coeff[2])
                        - 2.0 * fp.A[1, 2] / (fp.Coeff[1] * fp.Coeff[2]));

                // Beyond 30 degrees of freedom the last table value is used.
                if (nmb > 30)  //t_degrees = 30
                    nmb = 30;

                if (conf > FLT_MIN)
                {
                    confidence = Math.Sqrt(conf) * g_student_t95[nmb - 1];
                }
            }

        }

        /// <summary>
        /// Builds the normal equations from power sums of x, solves them, and stores coefficients
        /// and the sum of squared residuals in fp.
        /// </summary>
        private void HigherOrderRegression(double[] x, double[] y, long numPoints, short wParam, ref MatRegression fp)
        {
            /*
             * The following program performs a higher-order least-squares fit: matlab regression
             *              x --> Array of x-data
             *              y --> Array of y-data
             *              n --> Number of data points to be fitted
             *              w --> order of output equation (input is -ve if force flag is set)
             *              fp -> pointer to comlpex regression data structure
             * The results are stored in the complex regression data structure as:
             *              fp->C[j] = polynomial coefficients
             *              fp->A[i][j] = elements of matrix A as shown below
             */

            double[] a = new double[MatRegression.MAX_ORDER * 2 - 1];    //order 
            double[] b = new double[MatRegression.MAX_ORDER];

            bool forceFlag;
            short i, j;
            long k;
            double prod, xprod, yprod;

            // A negative order sets the force flag; its magnitude is the fitted order.
            forceFlag = (wParam < 0);

            if (forceFlag)
                wParam = ((short)(-wParam));

            // Power sums run up to twice the order because the matrix entry (i, j) is the sum of
            // x^(i+j).
            for (j = 0; j <= (wParam << 1); j++)
            {
                // Calculate intermediate products
                a[j] = 0.0;
                if (j <= wParam)
                    b[j] = 0.0;         //dependent array
            }

            for (k = 0; k < numPoints; k++)
            {
                xprod = 1.0;
                for (j = 0; j <= (wParam << 1); j++)
                {
                    if (j <= wParam)
                    {
                        yprod = xprod * y[k];
                        b[j] += yprod;          // independent calculations
                    }
                    a[j] += xprod;              // cumulative calculations along the diagonal
                    xprod *= x[k];
                }
            }

            for (i = 0; i <= wParam; i++)
            {
                for (j = 0; j <= wParam; j++)
                {
                    // Add to A (transpose)
                    fp.A[i, j] = a[i + j];
                }
                // Append to A (transpose)
                fp.A[i, wParam + 1] = b[i];
            }

            // We need to replace the zero in row 0 and column 0 with 1 to meet INT_BLO requirements
            if (forceFlag)
            {
                for (i = 0; i <= wParam; i++)
                {
                    fp.A[0, i + 1] = 0.0;
                    fp.A[i, 0] = 1.0;
                }
            }

            // Solves the order + 1 equations; the augmented column becomes the coefficients.
            Eliminate(fp, (short)(wParam + 1));

            for (i = 0; i <= wParam; i++)
            {
                fp.Coeff[i] = fp.A[i, wParam + 1];

            }

            // Calculate the residual here
            fp.Residual = 0.0;

            for (k = 0; k < numPoints; k++)
            {
                xprod = 1.0;
                prod = 0.0;
                for (j = 0; j <= wParam; j++)
                {
                    prod += xprod * fp.Coeff[j];
                    xprod *= x[k];
                }
                prod = y[k] - prod;         // difference (error)
                prod *= prod;               // square of the error
                fp.Residual += prod;        // fit quality
            }
        }

        /// <summary>
        /// Gauss-Jordan elimination without pivot swapping; any diagonal entry under FLT_MIN,
        /// including a negative one, throws.
        /// </summary>
        private void Eliminate(MatRegression fp, short nRows)
        {
            short i, j, k, l;
            double v1;
            double[] elim = new double[MatRegression.MAX_ORDER];

            for (i = 0; i < nRows; i++)
            {
                if ((v1 = fp.A[i, i]) < FLT_MIN)
                    throw new Exception("Diagonal element too small for Gaussian fit");
                v1 = 1.0 / v1;
                // Normalising the pivot row leaves the augmented column unscaled, so the last step
                // multiplies by the row-reduced matrix to finish the solution.
                fp.A[i, i] = 1.0;
                for (k = 0; k < nRows; k++)
                    fp.A[i, k] *= v1;

                for (l = 0; l < nRows; l++)
                    if (l != i)
                    {
                        v1 = fp.A[l, i];
                        fp.A[l, i] = 0.0;
                        for (j = 0; j < nRows; j++)
                            fp.A[l, j] -= fp.A[i, j] * v1;
                    }
            }    // for i
            // Combines rows with the augmented column to form the solution before writing it back.
            for (i = 0; i < nRows; i++)
            {
                elim[i] = 0.0;
                for (k = 0; k < nRows; k++)
                    elim[i] += fp.A[i, k] * fp.A[k, nRows];
            }
            for (j = 0; j < nRows; j++)
                fp.A[j, nRows] = elim[j];
            return;
        }
    }
}
