/*
 * Generates cactus and tree shapes by passing positions and block values to StructureCache.Add; no
 * method here writes to a chunk directly. Each generator draws its sizes from one shared
 * System.Random, so the order in which the generators run decides which shapes come out. A cactus
 * is a single column. Oak and birch share one canopy layout with different values and height
 * ranges. Spruce picks one of three layouts. Every tree adds its canopy first and its trunk last,
 * so cells where both overlap get the trunk value after the canopy value.
 */
using System;

using UnityEngine;
using Torlelix.Core;
using Torlelix.Chat;
using Torlelix.Entities;
using Torlelix.Generation;
using Torlelix.Meshing;
using Torlelix.Lighting;

using Torlelix.ProceduralGeneration.Structures;

public static class Structures
{
    /// <summary>
    /// Shared by every generator, so each call advances the same sequence. Next(min, max) never
    /// returns max; Next(2, 5) yields 2, 3 or 4.
    /// </summary>
    public static System.Random rng = new System.Random();

    public static class Plants
    {
        /// <summary>
        /// Stacks a column that starts one above (x, y, z), so the cell at y is never written. With
        /// height 3, value 27 goes to y+1, y+2 and y+3.
        /// </summary>
        public static void Cactus(int x, int y, int z)
        {
            int height = rng.Next(2, 5);
            for (int i = 1; i <= height; i++)
            {
                StructureCache.Add(x, y + i, z, BlockId.Cactus);
            }
        }
    }

    public static class Trees
    {
        /// <summary>
        /// Height is 4 or 5. With height 4, a 5x5 layer of value 17 goes at y+3 and y+4, a 3x3
        /// layer at y+5 and y+6, and the trunk of value 11 at y+1 to y+4.
        /// </summary>
        public static void OakTree(int x, int y, int z)
        {
            int height = rng.Next(4, 6);
            for (int iX = -2; iX <= 2; iX++)
            {
                for (int iY = -1; iY <= 0; iY++)
                {
                    for (int iZ = -2; iZ <= 2; iZ++)
                    {
                        StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Oak);
                    }
                }
            }
            for (int iX = -1; iX <= 1; iX++)
            {
                for (int iY = 1; iY <= 2; iY++)
                {
                    for (int iZ = -1; iZ <= 1; iZ++)
                    {
                        StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Oak);
                    }
                }
            }
            // The trunk is added after the canopy, so the centre cells at y+height-1 and y+height
            // get 11 after they have already got 17.
            for (int i = 1; i <= height; i++)
            {
                StructureCache.Add(x, y + i, z, BlockId.Log_Oak);
            }
        }

        /// <summary>
        /// Uses the OakTree layout with canopy value 16 and trunk value 12, but the height ranges
        /// from 4 to 7. With height 7, the 5x5 layers sit at y+6 and y+7 and the 3x3 layers at y+8
        /// and y+9.
        /// </summary>
        public static void BirchTree(int x, int y, int z)
        {
            int height = rng.Next(4, 8);
            for (int iX = -2; iX <= 2; iX++)
            {
                for (int iY = -1; iY <= 0; iY++)
                {
                    for (int iZ = -2; iZ <= 2; iZ++)
                    {
                        StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Birch);
                    }
                }
            }
            for (int iX = -1; iX <= 1; iX++)
            {
                for (int iY = 1; iY <= 2; iY++)
                {
                    for (int iZ = -1; iZ <= 1; iZ++)
                    {
                        StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Birch);
                    }
                }
            }
            for (int i = 1; i <= height; i++)
            {
                StructureCache.Add(x, y + i, z, BlockId.Log_Birch);
            }
        }

        public static void SpruceTree(int x, int y, int z)
        {
            // layout is 0, 1 or 2, and each value picks one canopy layout below.
            int layout = rng.Next(0, 3);
            switch (layout)
            {
                default:
                {
                    break;
                }
                // Height ranges from 6 to 9. With height 6, 5x5 layers go at y+2 to y+4, 3x3
                // layers at y+5 to y+7, the tip at y+7 and y+8, and the trunk of value 14 at y+1
                // to y+6.
                case (0):
                {
                    int height = rng.Next(6, 10);
                    for (int iX = -2; iX <= 2; iX++)
                    {
                        for (int iY = -4; iY <= -2; iY++)
                        {
                            for (int iZ = -2; iZ <= 2; iZ++)
                            {
                                StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Spruce);
                            }
                        }
                    }
                    for (int iX = -1; iX <= 1; iX++)
                    {
                        for (int iY = -1; iY <= 1; iY++)
                        {
                            for (int iZ = -1; iZ <= 1; iZ++)
                            {
                                StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Spruce);
                            }
                        }
                    }
                    // The tip is two cells above the trunk top; its lower cell is also the centre
                    // of the top 3x3 layer, so that cell is added twice.
                    for (int i = 1; i <= 2; i++)
                    {
                        StructureCache.Add(x, y + i + height, z, BlockId.Leaves_Spruce);
                    }
                    // Added last, the trunk passes through all the 5x5 layers and the lower 3x3
                    // layers.
                    for (int i = 1; i <= height; i++)
                    {
                        StructureCache.Add(x, y + i, z, BlockId.Log_Spruce);
                    }
                    break;
                }
                // Height ranges from 6 to 9. With height 8, 5x5 layers go at y+4 and y+5, 3x3
                // layers at y+5 and y+6, nothing but trunk at y+7, 3x3 layers at y+8 and y+9, and
                // the tip at y+9 and y+10.
                case (1):
                {
                    int height = rng.Next(6, 10);
                    for (int iX = -2; iX <= 2; iX++)
                    {
                        for (int iY = -4; iY <= -3; iY++)
                        {
                            for (int iZ = -2; iZ <= 2; iZ++)
                            {
                                StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Spruce);
                            }
                        }
                    }
                    for (int iX = -1; iX <= 1; iX++)
                    {
                        for (int iY = -3; iY <= -2; iY++)
                        {
                            for (int iZ = -1; iZ <= 1; iZ++)
                            {
                                StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Spruce);
                            }
                        }
                    }
                    for (int iX = -1; iX <= 1; iX++)
                    {
                        for (int iY = 0; iY <= 1; iY++)
                        {
                            for (int iZ = -1; iZ <= 1; iZ++)
                            {
                                StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Spruce);
                            }
                        }
                    }
                    for (int i = 1; i <= 2; i++)
                    {
                        StructureCache.Add(x, y + i + height, z, BlockId.Leaves_Spruce);
                    }
                    for (int i = 1; i <= height; i++)
                    {
                        StructureCache.Add(x, y + i, z, BlockId.Log_Spruce);
                    }
                    break;
                }
                // Height ranges from 6 to 11, the only range that reaches 11. With height 10, a
                // 3x3x3 cube goes at y+9 to y+11, the tip at y+11 and y+12, and the trunk at y+1
                // to y+10.
                case (2):
                {
                    int height = rng.Next(6, 12);
                    for (int iX = -1; iX <= 1; iX++)
                    {
                        for (int iY = -1; iY <= 1; iY++)
                        {
                            for (int iZ = -1; iZ <= 1; iZ++)
                            {
                                StructureCache.Add(x + iX, y + iY + height, z + iZ, BlockId.Leaves_Spruce);
                            }
                        }
                    }
                    for (int i = 1; i <= 2; i++)
                    {
                        StructureCache.Add(x, y + i + height, z, BlockId.Leaves_Spruce);
                    }
                    for (int i = 1; i <= height; i++)
                    {
                        StructureCache.Add(x, y + i, z, BlockId.Log_Spruce);
                    }
                    break;
                }
            }
        }
    }
}
