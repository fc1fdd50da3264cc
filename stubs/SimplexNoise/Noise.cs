//-- Stand-in for the SimplexNoise library: 3-D simplex noise, deterministic, values in [-1, 1].
//-- The permutation is a shuffle of 0..255 by a fixed-seed xorshift generator; it does not
//-- depend on the world seed (the generator shifts the coordinates instead).
using System;

namespace SimplexNoise
{
    public static class Noise
    {
        const float F3 = 1f / 3f;
        const float G3 = 1f / 6f;

        //-- the 12 edge midpoints of a cube
        static readonly int[,] grad = new int[12, 3]
        {
            { 1, 1, 0 }, { -1, 1, 0 }, { 1, -1, 0 }, { -1, -1, 0 },
            { 1, 0, 1 }, { -1, 0, 1 }, { 1, 0, -1 }, { -1, 0, -1 },
            { 0, 1, 1 }, { 0, -1, 1 }, { 0, 1, -1 }, { 0, -1, -1 }
        };

        static readonly int[] perm = BuildPermutation();

        static int[] BuildPermutation()
        {
            int[] p = new int[256];
            for (int i = 0; i < 256; i++)
                p[i] = i;

            //-- Fisher-Yates with xorshift32
            uint state = 0x9E3779B9;
            for (int i = 255; i > 0; i--)
            {
                state ^= state << 13;
                state ^= state >> 17;
                state ^= state << 5;
                int j = (int)(state % (uint)(i + 1));
                int t = p[i];
                p[i] = p[j];
                p[j] = t;
            }

            int[] doubled = new int[512];
            for (int i = 0; i < 512; i++)
                doubled[i] = p[i & 255];
            return doubled;
        }

        public static float Generate(float x, float y, float z)
        {
            //-- skew to find the simplex cell
            float s = (x + y + z) * F3;
            int i = (int)Math.Floor(x + s);
            int j = (int)Math.Floor(y + s);
            int k = (int)Math.Floor(z + s);

            float t = (i + j + k) * G3;
            float x0 = x - (i - t);
            float y0 = y - (j - t);
            float z0 = z - (k - t);

            //-- which of the six tetrahedra
            int i1, j1, k1, i2, j2, k2;
            if (x0 >= y0)
            {
                if (y0 >= z0) { i1 = 1; j1 = 0; k1 = 0; i2 = 1; j2 = 1; k2 = 0; }
                else if (x0 >= z0) { i1 = 1; j1 = 0; k1 = 0; i2 = 1; j2 = 0; k2 = 1; }
                else { i1 = 0; j1 = 0; k1 = 1; i2 = 1; j2 = 0; k2 = 1; }
            }
            else
            {
                if (y0 < z0) { i1 = 0; j1 = 0; k1 = 1; i2 = 0; j2 = 1; k2 = 1; }
                else if (x0 < z0) { i1 = 0; j1 = 1; k1 = 0; i2 = 0; j2 = 1; k2 = 1; }
                else { i1 = 0; j1 = 1; k1 = 0; i2 = 1; j2 = 1; k2 = 0; }
            }

            int ii = i & 255;
            int jj = j & 255;
            int kk = k & 255;

            float n = Corner(x0, y0, z0, ii, jj, kk)
                + Corner(x0 - i1 + G3, y0 - j1 + G3, z0 - k1 + G3, ii + i1, jj + j1, kk + k1)
                + Corner(x0 - i2 + 2f * G3, y0 - j2 + 2f * G3, z0 - k2 + 2f * G3, ii + i2, jj + j2, kk + k2)
                + Corner(x0 - 1f + 3f * G3, y0 - 1f + 3f * G3, z0 - 1f + 3f * G3, ii + 1, jj + 1, kk + 1);

            //-- scale the sum of the four corners to about [-1, 1]
            return Math.Clamp(32f * n, -1f, 1f);
        }

        static float Corner(float x, float y, float z, int i, int j, int k)
        {
            float t = 0.6f - x * x - y * y - z * z;
            if (t < 0)
                return 0;

            int g = perm[i + perm[j + perm[k]]] % 12;
            t *= t;
            return t * t * (grad[g, 0] * x + grad[g, 1] * y + grad[g, 2] * z);
        }
    }
}
