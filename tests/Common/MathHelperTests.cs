using System;
using System.Globalization;
using MathNet.Numerics.LinearAlgebra;
using TELRINEX.Common.Clss;
using Xunit;

namespace Tests.Common
{
    public class MathHelperTests
    {
        static bool IsIdentity(Matrix<double> m)
        {
            return (m - Matrix<double>.Build.DenseIdentity(4)).InfinityNorm() < 1e-9;
        }

        // A motion built from a position and three angles gives the angles back, and its inverse
        // undoes it.
        [Fact]
        public void MotionMatrixRoundTripsAndInverts()
        {
            double omega = 10.0.DegreeToRadian(), phi = -20.0.DegreeToRadian(), kappa = 135.0.DegreeToRadian();
            var M = Matrix<double>.Build.Dense(4, 4);
            MathHelper.setMotionMatrix(1, 2, 3, omega, phi, kappa, ref M);

            MathHelper.convertR2Angle(M, out var o, out var p, out var k);
            Assert.Equal(10, o.RadianToDegree(), 9);
            Assert.Equal(-20, p.RadianToDegree(), 9);
            Assert.Equal(135, k.RadianToDegree(), 9);
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 1.0 }, M.Column(3).ToArray());
            Assert.True(IsIdentity(MathHelper.invM(M) * M));

            // A scaled rotation needs hasScale; the plain inverse is then wrong.
            var S = M.Clone();
            var R = M.SubMatrix(0, 3, 0, 3) * 2.0;
            MathHelper.setMotion(R, M.SubMatrix(0, 3, 3, 1), S);
            Assert.True(IsIdentity(MathHelper.invM(S, true) * S));
            Assert.False(IsIdentity(MathHelper.invM(S) * S));
        }

        // Motions come as 16 numbers, row by row: a quarter turn about Z, moved by (5, 6, 7).
        [Fact]
        public void MotionTextIsReadRowByRow()
        {
            const string motion = "0 -1 0 5 1 0 0 6 0 0 1 7 0 0 0 1";

            MathHelper.GetAngleFromMotions(motion, out var x, out var y, out var z);
            Assert.Equal(0, x, 9);
            Assert.Equal(0, y, 9);
            Assert.Equal(90, z.RadianToDegree(), 9);

            var m = motion.ToMatrix();
            Assert.Equal(-1, m[0, 1]);
            Assert.Equal(6, m[1, 3]);
            Assert.Throws<IndexOutOfRangeException>(() => "1 0 0".ToMatrix());

            // The decimal point is a dot on a comma-decimal locale too.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(0.5, "0.5 0 0 0 0 1 0 0 0 0 1 0 0 0 0 1".ToMatrix()[0, 0]);
                MathHelper.GetAngleFromMotions("0.5 -0.866 0 0 0.866 0.5 0 0 0 0 1 0 0 0 0 1", out x, out y, out z);
                Assert.Equal(60, z.RadianToDegree(), 2);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
