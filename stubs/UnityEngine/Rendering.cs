// Stand-in for the Unity engine, which can't be had here: camera, materials, particles and UI text.
// Nothing is drawn; these hold the values that the scripts set and read.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float ScreenWidth = 1920, ScreenHeight = 1080;

        public float orthographicSize = 5;

        /// <summary>The camera on the object tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        /// <summary>For an orthographic camera on a fixed 1920 x 1080 screen; z is the distance from the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x / ScreenWidth * 2 - 1) * orthographicSize * ScreenWidth / ScreenHeight,
            (position.y / ScreenHeight * 2 - 1) * orthographicSize,
            position.z);
    }

    public class Material : Object
    {
        public Color color;

        /// <summary>"_Color" is color; other properties are not drawn, so not kept.</summary>
        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color")
            {
                color = value;
            }
        }

        internal Material Copy() => (Material)MemberwiseClone();
    }

    public class Renderer : Component
    {
        Material own;

        /// <summary>Each renderer keeps a material of its own, so no other object's colour changes with it.</summary>
        public Material material
        {
            get => own;
            set => own = value == null ? null : value.Copy();
        }

        internal override Component Clone(GameObject owner)
        {
            Renderer copy = (Renderer)base.Clone(owner);
            copy.material = own;
            return copy;
        }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public Color startColor;
        public float startSpeed;

        public EmissionModule emission => new EmissionModule { system = this };

        /// <summary>Writes through to its system.</summary>
        public struct EmissionModule
        {
            internal ParticleSystem system;

            public float rate
            {
                get => system.emissionRate;
                set => system.emissionRate = value;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
        public int fontSize = 14;
    }
}
