/*
 * Adds hilly, mountain and ocean-mountain height shapes to StandardMountainBiome, each with a
 * no-cave subclass. Each class overrides only GetHeight, BeachHeight or EnableCaves, and column
 * filling comes from the base type.
 */
using Torlelix.Data.Storage.Containers;
using UnityEngine;
using SimplexNoise;

public class StandardMountainBiome_Hilly : StandardMountainBiome
{
    public override int GetHeight(int wx, int wz)
    {
        // Scale 24 gives taller hills than the plains variants. For example, samples 0.5, 0.5 and
        // 0.5 give CeilToInt(0.9 * 24 + 70) = 92.
        return Mathf.CeilToInt((Noise.Generate(wx * 0.064f, 0, wz * 0.064f) * 0.4f +
            Noise.Generate(wx * 0.021f, 0, wz * 0.021f) * 0.4f +
            Noise.Generate(wx * 0.008f, 0, wz * 0.008f)) * 24 + 70);
    }

    public override int BeachHeight { get { return 67; } }
    public override bool EnableCaves { get { return true; } }
}

public class StandardMountainBiome_Hilly_NoCaves : StandardMountainBiome_Hilly
{
    public override bool EnableCaves { get { return false; } }
}

public class StandardMountainBiome_Mountain : StandardMountainBiome
{
    public override int GetHeight(int wx, int wz)
    {
        // A selector sample, stretched differently on x and z, picks the peak branch. It applies
        // only when n * 32 + 70 rounds above 96, meaning n above roughly 0.83.
        if(Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.039f) * 32 + 70) > 96)
        {
            float hn = Noise.Generate(wx * 0.0169f, 0, wz * 0.0169f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }
            if (hn > 140)
            {
                float hn2 = Noise.Generate(wx * 0.29f, 0, wz * 0.29f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }

                return Mathf.RoundToInt(hn2 * 24 + 75);
            }
            // Inside a peak area, the absolute second sample raises the height. For example, hn
            // 0.5 gives 0.5 * 16 + 80 = 88.
            return Mathf.RoundToInt(hn * 16 + 80);
        }
        // Outside peaks, the terrain stays close to 80. A sample of -0.5 gives RoundToInt(77) =
        // 77.
        return Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.029f) * 6 + 80);
    }

    public override int BeachHeight { get { return 67; } }
    public override bool EnableCaves { get { return true; } }
}

public class StandardMountainBiome_Mountain_NoCaves : StandardMountainBiome_Mountain
{
    public override bool EnableCaves { get { return false; } }
}

public class StandardMountainBiome_OceanMountain : StandardMountainBiome
{
    public override int GetHeight(int wx, int wz)
    {
        if(Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.039f) * 32 + 70) > 96)
        {
            float hn = Noise.Generate(wx * 0.0169f, 0, wz * 0.0169f);
            if (hn < 0)
            {
                hn = Mathf.Abs(hn);
            }
            if (hn > 140)
            {
                float hn2 = Noise.Generate(wx * 0.29f, 0, wz * 0.29f);
                if (hn2 < 0)
                {
                    hn2 = Mathf.Abs(hn);
                }

                return Mathf.RoundToInt(hn2 * 24 + 60);
            }
            return Mathf.RoundToInt(hn * 32 + 80);
        }
        // The ocean variant uses a larger scale of 16 around 70 outside peaks, so more surface can
        // drop to sea level.
        return Mathf.RoundToInt(Noise.Generate(wx * 0.029f, 0, wz * 0.029f) * 16 + 70);
    }
    public override int BeachHeight { get { return 68; } }

    public override bool EnableCaves { get { return true; } }
}

public class StandardMountainBiome_OceanMountain_NoCaves : StandardMountainBiome_OceanMountain
{
    public override bool EnableCaves { get { return false; } }
}
