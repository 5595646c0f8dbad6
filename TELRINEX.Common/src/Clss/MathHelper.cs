/*
 * Converts between 3x3 rotation matrices and omega/phi/kappa angles, builds and inverts 4x4 rigid
 * motion matrices, parses 16-number motion strings, and converts meters to feet with Const.SCALE.
 * ToMatrix and GetAngleFromMotions fill a 4x4 array row by row, and GetAngleFromMotions passes it
 * to convertR2Angle. setMotionMatrix fills the rotation through setRotMatrix and then writes the
 * translation. invM inverts such a matrix from its transpose instead of doing a general inversion.
 * printM reads the angles and translation back out for the console.
 */
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Globalization;

namespace TELRINEX.Common.Clss
{
    public static class MathHelper
    { 
        /// <summary>
        /// Thanks:https://learnopencv.com/rotation-matrix-to-euler-angles/
        /// </summary>
        /// <param name="R"></param>
        /// <param name="omega"></param>
        /// <param name="phi"></param>
        /// <param name="kappa"></param>
        public static void convertR2Angle(double[,] R, out double omega, out double phi, out double kappa)
        {
            // Only the upper-left 3x3 is read, so a full 4x4 motion matrix can be passed. It
            // treats R as Rz(kappa)·Ry(phi)·Rx(omega), the same order setRotMatrix uses. Because
            // the Sqrt term is never negative, phi stays within [-90°, 90°]. At phi = ±90°, r11,
            // r21, R[2,1] and R[2,2] are zero in exact arithmetic, so Atan2(0,0) gives 0 for kappa
            // and omega.
            double r11 = R[0, 0];
            double r21 = R[1, 0];

            omega = Math.Atan2(R[2, 1], R[2, 2]);
            kappa = Math.Atan2(r21, r11);
            phi = Math.Atan2(-R[2, 0], Math.Sqrt(r11 * r11 + r21 * r21));
        }
        /// <summary>
        /// Same decomposition as the array overload, read from a MathNet matrix, so the upper-left
        /// 3x3 of a 4x4 motion matrix is enough.
        /// </summary>
        public static void convertR2Angle(Matrix<double> R, out double omega, out double phi, out double kappa)
        {
            double r11 = R[0, 0];
            double r21 = R[1, 0];

            omega = Math.Atan2(R[2, 1], R[2, 2]);
            kappa = Math.Atan2(r21, r11);
            phi = Math.Atan2(-R[2, 0], Math.Sqrt(r11 * r11 + r21 * r21));
        }
        /// <summary>
        /// Example: Math.PI gives 180.
        /// </summary>
        public static double RadianToDegree(this double angle)
        {
            return angle * 180.0 / Math.PI;
        }
        public static double DegreeToRadian(this double angle)
        {
            return Math.PI * angle / 180.0;
        }
        /// <summary>
        /// Const.SCALE is millimeters per foot, so 1 m gives 1000 / 304.8 ≈ 3.2808 ft.
        /// </summary>
        public static double MetersToFeet(this double mValue)
        {
            return mValue * 1000.0 / Const.SCALE;
        }
        /// <summary>
        /// Example: 10 ft gives 10 * 304.8 / 1000 = 3.048 m.
        /// </summary>
        public static double FeetToMeters(this double fValue)
        {
            return fValue * Const.SCALE / 1000.0;
        }

        /// <summary>
        /// Expects at least 16 space-separated numbers in row-major order. A double space yields an
        /// empty token and double.Parse throws. Numbers take a dot as decimal point on every
        /// locale.
        /// </summary>
        public static void GetAngleFromMotions(string motions, out double x, out double y, out double z)
        {
            // Tokens after the sixteenth are ignored. With fewer than sixteen tokens, temp[ctr++]
            // throws IndexOutOfRangeException.
            var temp = motions.Split(' ');
            int ctr = 0;
            double[,] R = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // Tokens go in row-major order, so token k lands in R[k / 4, k % 4]; for
                    // example, token 7 becomes R[1,3], the y translation.
                    R[i, j] = double.Parse(temp[ctr++], CultureInfo.InvariantCulture);
                }
            }
            // Only the rotation block affects the angles; the translation column and the bottom
            // row are parsed but not used.
            convertR2Angle(R, out x, out y, out z);          
        }
        /// <summary>
        /// Same 16-value row-major parse as GetAngleFromMotions, with the same decimal point and
        /// separator limits, returning a 4x4 matrix.
        /// </summary>
        public static Matrix<double> ToMatrix(this string motions)
        {
            var temp = motions.Split(' ');
            int ctr = 0;
            double[,] R = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    R[i, j] = double.Parse(temp[ctr++], CultureInfo.InvariantCulture);
                }
            }
            // The 4x4 result keeps the translation in column 3, which is where printM and invM
            // read it.
            return Matrix<double>.Build.DenseOfArray(R);
        }

        /// <summary>
        /// radian
        /// </summary>
        /// <param name="omega"></param>
        /// <param name="phi"></param>
        /// <param name="kappa"></param>
        /// <param name="R"></param>
        public static void setRotMatrix(double omega, double phi, double kappa, ref Matrix<double> R)
        {
            // A matrix smaller than 3x3 is replaced by a new 3x3, and the caller sees the new
            // instance through ref. A larger matrix is kept, with only its upper-left 3x3 written
            // and every other cell left as it was.
            if (R.ColumnCount < 3 || R.RowCount < 3)
                R = Matrix<double>.Build.Dense(3, 3);

            double s = Math.Sin(kappa);
            double c = Math.Cos(kappa);
            double m = Math.Sin(phi);
            double n = Math.Cos(phi);
            double t = Math.Cos(omega);
            double u = Math.Sin(omega);
            double ms = m * s;
            double mc = m * c;
            // Builds Rz(kappa)·Ry(phi)·Rx(omega), which convertR2Angle reverses. Example: omega =
            // phi = 0 and kappa = 90° give R[0,1] = -1, R[1,0] = 1 and R[2,2] = 1, a quarter turn
            // about z.
            R[0, 0] = c * n;
            R[0, 1] = -s * t + mc * u;
            R[0, 2] = s * u + mc * t;
            R[1, 0] = s * n;
            R[1, 1] = c * t + ms * u;
            R[1, 2] = -c * u + ms * t;
            R[2, 0] = -m;
            R[2, 1] = n * u;
            R[2, 2] = n * t;
        }

        /// <summary>
        /// Camera Motion = invM(app motion) <br/>
        /// T = [R T]<-Rotation + Translation <br/> 
        /// F = RT + T <br/>
        /// M = [F 0<br/> 
        ///      0 1]
        /// radian
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <param name="omega"></param>
        /// <param name="phi"></param>
        /// <param name="kappa"></param>
        /// <param name="M"></param>
        /// <returns></returns>
        public static void setMotionMatrix(double x, double y, double z, double omega, double phi, double kappa, ref Matrix<double> M)
        {
            // A new matrix is all zeros. A reused 4x4 keeps whatever it already holds in
            // M[3,0..2], because only M[3,3] of the bottom row is written below.
            if (M.ColumnCount < 4 || M.RowCount < 4)
                M = Matrix<double>.Build.Dense(4, 4, 0.0);

            //F matrix
            setRotMatrix(omega, phi, kappa, ref M);
            // Translation goes in column 3, next to the rotation that setRotMatrix wrote into the
            // upper-left 3x3.
            M[0, 3] = x;
            M[1, 3] = y;
            M[2, 3] = z;
            //0 row
            M[3, 3] = 1.0;
        }

        /// <summary>
        /// M must already be at least 4x4, since nothing is resized here. T is read as a column
        /// vector from its column 0.
        /// </summary>
        public static void setMotion(Matrix<double> R, Matrix<double> T, Matrix<double> M)
        {
            M[0, 0] = R[0, 0]; M[0, 1] = R[0, 1]; M[0, 2] = R[0, 2]; M[0, 3] = T[0, 0];
            M[1, 0] = R[1, 0]; M[1, 1] = R[1, 1]; M[1, 2] = R[1, 2]; M[1, 3] = T[1, 0];
            M[2, 0] = R[2, 0]; M[2, 1] = R[2, 1]; M[2, 2] = R[2, 2]; M[2, 3] = T[2, 0];
            M[3, 0] = 0.0; M[3, 1] = 0.0; M[3, 2] = 0.0; M[3, 3] = 1.0;
        }

        /// <summary>
        /// M Motions of cameras
        /// </summary>
        /// <param name="M"></param>
        public static void printM(Matrix<double> M)
        {
            // Angles come from the upper-left 3x3 and are printed in degrees; the translation
            // comes from column 3.
            double omega, phi, kappa;
            convertR2Angle(M, out omega, out phi, out kappa);
            Console.WriteLine(
                string.Format("Trans:{0} {1} {2} ", M[0, 3], M[1, 3], M[2, 3]) +
                $" Angle (degree):{omega.RadianToDegree()},{phi.RadianToDegree()},{kappa.RadianToDegree()}");
        }

        /// <summary>
        /// return invert matrix
        /// no scale
        /// </summary>
        /// <param name="M"></param>
        /// <returns></returns>
        public static Matrix<double> invM(Matrix<double> M, bool hasScale = false)
        {
            // For a rigid motion [R t; 0 1], the inverse is [Rᵀ, -Rᵀt; 0 1], so only a transpose
            // and a product are needed. Row 3 of M is never read, and the result is always a new
            // 4x4. Example: R = identity and t = (1,2,3) give translation (-1,-2,-3).
            Matrix<double> N = Matrix<double>.Build.Dense(4, 4, 0.0);
            N[3, 0] = 0;
            N[3, 1] = 0;
            N[3, 2] = 0;
            N[3, 3] = 1;
            if (!hasScale)
            {
                N[0, 0] = M[0, 0]; N[0, 1] = M[1, 0]; N[0, 2] = M[2, 0];
                N[1, 0] = M[0, 1]; N[1, 1] = M[1, 1]; N[1, 2] = M[2, 1];
                N[2, 0] = M[0, 2]; N[2, 1] = M[1, 2]; N[2, 2] = M[2, 2];

                N[0, 3] = -(M[0, 0] * M[0, 3] + M[1, 0] * M[1, 3] + M[2, 0] * M[2, 3]);
                N[1, 3] = -(M[0, 1] * M[0, 3] + M[1, 1] * M[1, 3] + M[2, 1] * M[2, 3]);
                N[2, 3] = -(M[0, 2] * M[0, 3] + M[1, 2] * M[1, 3] + M[2, 2] * M[2, 3]);
            }
            else
            {
                //with scale
                var s = M[0, 0] * M[0, 0] + M[0, 1] * M[0, 1] + M[0, 2] * M[0, 2];
                // s is the squared length of the first row. For a uniform scale k applied to a
                // rotation, s = k², and (kR)⁻¹ = (kR)ᵀ / k². Example: k = 2 gives s = 4, so each
                // entry becomes 2R/4 = R/2. If the first row is all zero, s is 0 and the division
                // yields infinities or NaN.
                N[0, 0] = M[0, 0] / s; N[0, 1] = M[1, 0] / s; N[0, 2] = M[2, 0] / s;
                N[1, 0] = M[0, 1] / s; N[1, 1] = M[1, 1] / s; N[1, 2] = M[2, 1] / s;
                N[2, 0] = M[0, 2] / s; N[2, 1] = M[1, 2] / s; N[2, 2] = M[2, 2] / s;

                N[0, 3] = -(M[0, 0] * M[0, 3] + M[1, 0] * M[1, 3] + M[2, 0] * M[2, 3]) / s;
                N[1, 3] = -(M[0, 1] * M[0, 3] + M[1, 1] * M[1, 3] + M[2, 1] * M[2, 3]) / s;
                N[2, 3] = -(M[0, 2] * M[0, 3] + M[1, 2] * M[1, 3] + M[2, 2] * M[2, 3]) / s;
            }
            return N;
        }
    }
}
