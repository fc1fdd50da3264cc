/*
 * Describes the red mushroom kind with the same constant values as Mushroom_Brown: non-solid soil,
 * grass sounds, selectable, can be placed on, and zero strength. Only the Id, Name and UV row
 * differ.
 */
using System;
using Bratevan;
using Torlelix.Data;
using Torlelix.Meshing;
using UnityEngine;
using Torlelix.Core;
using Config;
public class Mushroom_Red : BlockData 
{
    public override ushort Id {
        get {
            return BlockId.Mushroom_Red;
        }
    }
    public override string Name {
        get { return "Mushroom_Red Block"; }
    }
    public override BlockType Type {
        get { return BlockType.Soil; }
    }
    public override SoundType Sound {
        get { return SoundType.Grass; }
    }
    public override bool Erodable {
        get { return false; }
    }
    public override bool Flamable {
        get { return false; }
    }
    public override bool Solid {
        get { return false; }
    }
    public override bool Selectable {
        get { return true; }
    }
    /// <summary>
    /// True here and in Mushroom_Brown; every ore, plank, stone and test kind returns false.
    /// </summary>
    public override bool CanBePlacedOn {
        get { return true; }
    }
    public override bool Extendable {
        get { return false; }
    }
    public override float Strength {
        get { return 0; }
    }
    /// <summary>
    /// A new set on each read; the side pairs use tile (2, 6), one row from the brown kind, and PY
    /// and NY use (0, 0).
    /// </summary>
    public override MeshUVSet UVSet {
        get {
            return new MeshUVSet() { PX_X = 2, PX_Y = 6, NX_X = 2, NX_Y = 6, PY_X = 0, PY_Y = 0, NY_X = 0, NY_Y = 0, PZ_X = 2, PZ_Y = 6, NZ_X = 2, NZ_Y = 6 };
        }
    }
}
