/*
 * Describes one block kind as fixed values: a non-solid, selectable soil block with grass sounds
 * that other blocks can be placed on and that has zero strength. Every getter returns a constant,
 * so none of these values change at runtime.
 */
using System;
using Bratevan;
using Torlelix.Data;
using Torlelix.Meshing;
using UnityEngine;
using Torlelix.Core;
using Config;
public class Mushroom_Brown : BlockData 
{
    public override ushort Id {
        get {
            return BlockId.Mushroom_Brown;
        }
    }
    public override string Name {
        get { return "Mushroom_Brown Block"; }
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
    /// <summary>
    /// False, unlike the stone and ore kinds, which all return true.
    /// </summary>
    public override bool Solid {
        get { return false; }
    }
    public override bool Selectable {
        get { return true; }
    }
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
    /// Builds a new MeshUVSet on every read: the four side pairs use tile (2, 7), and the PY and NY
    /// pair uses (0, 0).
    /// </summary>
    public override MeshUVSet UVSet {
        get {
            return new MeshUVSet() { PX_X = 2, PX_Y = 7, NX_X = 2, NX_Y = 7, PY_X = 0, PY_Y = 0, NY_X = 0, NY_Y = 0, PZ_X = 2, PZ_Y = 7, NZ_X = 2, NZ_Y = 7 };
        }
    }
}
