// Stand-in for the engine's Camera: a perspective projection that maps screen points to rays and
// back; nothing is rendered.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return GameObject.All.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int targetDisplay { get; set; }
        public StereoTargetEyeMask stereoTargetEye { get; set; } = StereoTargetEyeMask.Both;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }
        float? m_Aspect;
        public float aspect { get { return m_Aspect ?? (pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight); } set { m_Aspect = value; } }
        /// <summary>
        /// Draws nothing; Unity renders the camera's view here.
        /// </summary>
        public void Render() { }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        /// <summary>
        /// Perspective rays start at the camera position; Unity starts them on the near clip plane.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 p)
        {
            float sx = p.x * 2f - 1f, sy = p.y * 2f - 1f;
            if (orthographic)
            {
                Vector3 o = transform.TransformPoint(new Vector3(sx * orthographicSize * aspect, sy * orthographicSize, 0f));
                return new Ray(o, transform.forward);
            }
            Vector3 dir = transform.TransformDirection(new Vector3(sx * TanHalf * aspect, sy * TanHalf, 1f));
            return new Ray(transform.position, dir);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Ray r = ViewportPointToRay(p);
            if (orthographic) return r.origin + r.direction * p.z;
            Vector3 local = transform.InverseTransformDirection(r.direction);
            return r.origin + r.direction * (p.z / local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 local = transform.InverseTransformPoint(world);
            Vector3 s = transform.lossyScale;
            local = new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
            if (orthographic)
                return new Vector3(local.x / (orthographicSize * aspect) * 0.5f + 0.5f, local.y / orthographicSize * 0.5f + 0.5f, local.z);
            if (Math.Abs(local.z) < 1e-6f) return new Vector3(0.5f, 0.5f, 0f);
            return new Vector3(local.x / (local.z * TanHalf * aspect) * 0.5f + 0.5f, local.y / (local.z * TanHalf) * 0.5f + 0.5f, local.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 world) { return ViewportToScreenPoint(WorldToViewportPoint(world)); }
    }
}

namespace UnityEngine.XR
{
    // The XR device settings: no headset is attached, so loading a device only records its name.
    public static class XRSettings
    {
        public static bool enabled { get; set; }
        public static string loadedDeviceName { get; private set; } = "";
        /// <summary>
        /// The name is set at once and no device loads; Unity loads the device on a later frame.
        /// </summary>
        public static void LoadDeviceByName(string deviceName) { loadedDeviceName = deviceName ?? ""; }
    }
}
