// Stand-in for Unity's rendering, sound and animation types. Nothing is drawn or heard: materials
// keep their shader and colours, renderers their materials, AudioSource plays from Play until Stop,
// Animation plays for its clip's length from Play, Animator keeps the integers it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
        internal Material Clone()
        {
            var m = new Material { name = name, shader = shader, color = color };
            foreach (var p in colors) m.colors[p.Key] = p.Value;
            return m;
        }
        public override string ToString() =>
            "Material(" + shader?.name + ", color " + color + string.Concat(colors.Select(p => ", " + p.Key + " " + p.Value)) + ")";
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>The renderer's own materials, as Unity gives them once they are asked for.</summary>
        public Material[] materials = new Material[0];
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        float playedAt = float.NegativeInfinity;
        public bool isPlaying => clip != null && Time.time - playedAt < clip.length;
        public bool Play()
        {
            playedAt = Time.time;
            return clip != null;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var v) ? v : 0;
    }
}
