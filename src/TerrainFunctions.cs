/*
 * Chooses the block for a position in the stone layer from its height and simplex noise. y = -32
 * is always bedrock, -31 and -30 get bedrock thinned by noise, and every other height gets ore or
 * stone.
 */
using System;

using Torlelix.Data.Storage;

public static class TerrainFunctions
{
    static System.Random rng = new Random();

    public static ushort GenStoneLayer(int x, int y, int z)
    {
        switch (y)
        {
            // The ore checks run in order, so coal wins where fields overlap. Each ore samples the
            // same scale with its axes in a different order, which gives separate patterns.
            // Diamond also needs y below 24, and gold needs y below 32.
            default:
                //-- chance stone veins

                if (SimplexNoise.Noise.Generate(y * 0.069f, x * 0.069f, z * 0.069f) > 0.92f)
                    return BlockId.Ore_Coal;
                if (SimplexNoise.Noise.Generate(y * 0.069f, z * 0.069f, x * 0.069f) > 0.92f)
                    return BlockId.Ore_Iron;
                if (SimplexNoise.Noise.Generate(x * 0.069f, y * 0.069f, z * 0.069f) > 0.95f && y < 24)
                    return BlockId.Ore_Diamond;
                if (SimplexNoise.Noise.Generate(z * 0.069f, x * 0.069f, y * 0.069f) > 0.95f && y < 32)
                    return BlockId.Ore_Gold;

                return BlockId.Stone;
            case -32:
                return BlockId.Bedrock;
            case -31:
                if (SimplexNoise.Noise.Generate(x * 0.4f, 0, z * 0.4f) > 0f)
                    return BlockId.Bedrock;
                return BlockId.Stone;
            case -30:
                if (SimplexNoise.Noise.Generate(x * 0.4f, 0, z * 0.4f) > 0.5f)
                    return BlockId.Bedrock;
                return BlockId.Stone;
        }
    }
}
