// Stand-in for Unity's Camera (engine stand-in): screen space is world space for the UI; nothing renders.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }

    public partial class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in EngineHost.FindLive(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Gives the point back unchanged; Unity projects it through the camera into pixel
            // coordinates.
            return position;
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            // Always points along +z, unlike Unity's ray cast through the camera's view.
            return new Ray(new Vector3(pos.x, pos.y, transform.position.z), Vector3.forward);
        }
    }
}
