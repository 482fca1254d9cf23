// Stand-in for Unity's components, UI, navigation and scene loading: only the members that src/ and
// the example host call. Each component's ToString shows its state for the host's show.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component { public Vector3 velocity; }

    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active, enabled collider whose unit box at its position the ray enters.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()))
            {
                if (c == null || !c.enabled) continue;
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = origin[i], d = direction[i], p = c.transform.position[i];
                    if (d == 0)
                    {
                        if (Math.Abs(o - p) > 0.5f) far = float.MinValue;
                        continue;
                    }
                    float t1 = (p - 0.5f - o) / d, t2 = (p + 0.5f - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0 && near <= far && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = origin + direction * near, collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class AudioSource : Behaviour
    {
        public int played;
        public void Play() => played++;
        public override string ToString() => "AudioSource played " + played;
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
        public override string ToString() => "Animator " + state;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public override string ToString() => GetType().Name + " " + material?.name + (enabled ? "" : " off");
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Vector3[] positions = new Vector3[2];
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public override string ToString() => $"LineRenderer {positions[0]} to {positions[1]} width {startWidth}";
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float alpha = 1;
        float target = 1, speed;
        bool unscaled;

        // Fades the drawn alpha to the target over the duration, frame by frame.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            target = alpha;
            speed = duration > 0 ? Math.Abs(alpha - this.alpha) / duration : float.MaxValue;
            unscaled = ignoreTimeScale;
            if (duration <= 0) this.alpha = alpha;
        }

        void Update()
        {
            float step = speed * (unscaled ? 1 / 60f : Time.deltaTime);
            alpha = Math.Abs(target - alpha) <= step ? target : alpha + Math.Sign(target - alpha) * step;
        }
    }

    public class Image : Graphic
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
        public override string ToString() => $"Image fill {fill:0.##} color.a {color.a:0.##} alpha {alpha:0.##}";
    }

    public class Text : Graphic
    {
        public string text;
        public override string ToString() => $"Text \"{text}\" alpha {alpha:0.##}";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public override string ToString() => "Button interactable " + interactable;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public bool isStopped;
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public override string ToString() => $"NavMeshAgent to {destination}" + (isStopped ? " stopped" : "");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static string pending;
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = Host.scenes[sceneBuildIndex];
        public static void LoadSceneAsync(string sceneName) => pending = sceneName;

        // At the end of the frame: every object not kept is destroyed, then the host builds the scene.
        internal static void Load()
        {
            if (pending == null) return;
            foreach (var g in Host.objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Host.Kill(g);
            active = new Scene { name = pending, buildIndex = Array.IndexOf(Host.scenes, pending) };
            pending = null;
            Host.loading = true;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            Host.loading = false;
            foreach (var g in Host.objects.Where(g => g.transform.parent == null).ToList()) Host.Enable(g);
        }
    }
}
