/*
 * Stand-in for the Drifture entity system (served by no registry): one entity as the entity manager
 * keeps it. Serializable, since the save manager writes it with BinaryFormatter.
 */
using System;
using UnityEngine;

namespace Drifture
{
    [Serializable]
    public class Entity
    {
        public ulong entityId;
        public int type;
        public Vector3 position;
        public Quaternion rotation;
        public Quaternion rotationChild;
        public byte[] metaData;
        public string controllerNameId = "";
    }
}
