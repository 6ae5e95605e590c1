// Stand-in for Unity's scene manager, UI, navigation and math modules (UnityEngine.SceneManagement,
// UnityEngine.UI, UnityEngine.AI and the math types): only what the game's scripts call, computed
// for real. Members marked "host's" are not Unity's.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name { get { return Host.buildScenes[buildIndex]; } }
        public GameObject[] GetRootGameObjects() { return Host.roots.Select(t => t.gameObject).ToArray(); }
    }

    public static class SceneManager
    {
        internal static int active;
        // host's: lays out the scene just loaded, before its Awakes and Starts run.
        public static event Action<Scene> sceneLoaded;
        internal static void Loaded() { sceneLoaded?.Invoke(GetActiveScene()); }

        public static Scene GetActiveScene() { return new Scene { buildIndex = active }; }
        // The load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { Host.sceneToLoad = sceneBuildIndex; }
        public static void LoadScene(string sceneName)
        {
            int index = Array.IndexOf(Host.buildScenes, sceneName);
            if (index < 0) Console.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else LoadScene(index);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Text, Slider and Image derive straight from Component here, whereas in Unity all three are
    /// MonoBehaviours. So here they have no enabled flag and Host.Send never reaches them.
    /// </summary>
    public class Text : Component { public string text = ""; }
    /// <summary>
    /// Setting value here stores it as given, while Unity's Slider clamps it to minValue..maxValue
    /// (0 to 1 by default) and raises onValueChanged.
    /// </summary>
    public class Slider : Component { public float value; }
    public class Image : Component
    {
        float fill = 1;
        // Unity keeps the fill between 0 and 1.
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// The agent only stores speed here and nothing moves, unlike Unity's agent, which steers along
    /// the NavMesh.
    /// </summary>
    public class NavMeshAgent : Component { public float speed; }
}

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // The shortest rotation that turns one direction into the other.
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 f = fromDirection.normalized, t = toDirection.normalized;
            Vector3 c = Vector3.Cross(f, t);
            float w = 1 + Vector3.Dot(f, t);
            if (w < 1e-6f)
            {
                // Opposite directions: half a turn about any axis square to them.
                c = Vector3.Cross(f, Math.Abs(f.x) < 0.9f ? new Vector3(1, 0, 0) : new Vector3(0, 1, 0)).normalized;
                return new Quaternion(c.x, c.y, c.z, 0);
            }
            float n = (float)Math.Sqrt(Vector3.Dot(c, c) + w * w);
            return new Quaternion(c.x / n, c.y / n, c.z / n, w / n);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Matrix4x4
    {
        float[] m;
        public float this[int row, int column] { get { return m == null ? 0 : m[row * 4 + column]; } }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3[] axes = { q * new Vector3(s.x, 0, 0), q * new Vector3(0, s.y, 0), q * new Vector3(0, 0, s.z) };
            float[] m = new float[16];
            for (int c = 0; c < 3; c++) { m[c] = axes[c].x; m[4 + c] = axes[c].y; m[8 + c] = axes[c].z; }
            m[3] = pos.x; m[7] = pos.y; m[11] = pos.z; m[15] = 1;
            return new Matrix4x4 { m = m };
        }

        // Gauss-Jordan elimination with partial pivoting; a singular matrix gives zero, as in Unity.
        public Matrix4x4 inverse
        {
            get
            {
                double[,] a = new double[4, 8];
                for (int r = 0; r < 4; r++) { for (int c = 0; c < 4; c++) a[r, c] = this[r, c]; a[r, 4 + r] = 1; }
                for (int c = 0; c < 4; c++)
                {
                    int p = Enumerable.Range(c, 4 - c).OrderByDescending(r => Math.Abs(a[r, c])).First();
                    if (Math.Abs(a[p, c]) < 1e-12) return new Matrix4x4 { m = new float[16] };
                    for (int k = 0; k < 8; k++) (a[c, k], a[p, k]) = (a[p, k], a[c, k]);
                    double d = a[c, c];
                    for (int k = 0; k < 8; k++) a[c, k] /= d;
                    for (int r = 0; r < 4; r++)
                        if (r != c) { double f = a[r, c]; for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k]; }
                }
                float[] m = new float[16];
                for (int r = 0; r < 4; r++) for (int c = 0; c < 4; c++) m[r * 4 + c] = (float)a[r, 4 + c];
                return new Matrix4x4 { m = m };
            }
        }
    }
}
