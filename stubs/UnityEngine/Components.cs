// Stand-in for the Unity engine's components, which cannot run here: plain data holders with the
// members that the game's scripts call. There is no physics: nothing moves by itself.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Quaternion inertiaTensorRotation = Quaternion.identity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public override string ToString() { return "spring " + spring + ", damper " + damper; }
    }

    public class WheelCollider : Collider
    {
        public float suspensionDistance;
        public JointSpring suspensionSpring;
        public float motorTorque;
        public float steerAngle;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public override string ToString() { return "color " + color; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera in the scene.</summary>
        public static Camera main { get { return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(); } }
    }
}
