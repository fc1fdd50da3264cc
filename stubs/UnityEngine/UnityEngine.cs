/*
 * Stand-in for the Unity engine, which hosts the server and is served by no registry. It holds only
 * what the server's files call; the values of Application come from the build file (Product and
 * Version in Server.csproj). Host.cs beside it plays the engine's part of starting and running.
 */
using System;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public static class Application
    {
        public static string productName
        {
            get { return typeof(Application).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product; }
        }

        public static string version
        {
            get { return typeof(Application).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion; }
        }

        public static int targetFrameRate = -1;

        public static event Action quitting;

        internal static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static float Abs(float f) { return Math.Abs(f); }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}
