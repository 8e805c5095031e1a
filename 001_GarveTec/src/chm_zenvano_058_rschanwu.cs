/*
 * Dims and then stops a flare and smoke effect on a timer, keeps the object at or above y = 0, and
 * attaches it to a matching object it hits. Start caches the flare material and its starting
 * color, which Update scales each frame.
 */
using System.Runtime.CompilerServices;
public class chm_zenvano_058_rschanwu : UnityEngine.MonoBehaviour
{
    public UnityEngine.ParticleSystem flare;
    public UnityEngine.ParticleSystem smoke;
    public UnityEngine.Material partsysmat;
    private float timeForJiShi;
    private UnityEngine.Color startColor;
    private UnityEngine.Material mat;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public chm_zenvano_058_rschanwu()
    {
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Caching the original color lets Update scale from it instead of compounding on an
        // already-dimmed color.
        startColor = flare.GetComponent<UnityEngine.ParticleSystem>().GetComponent<UnityEngine.Renderer>().material.GetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70928));
        mat = flare.GetComponent<UnityEngine.ParticleSystem>().GetComponent<UnityEngine.Renderer>().material;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        timeForJiShi += UnityEngine.Time.deltaTime;
        if (timeForJiShi < 12f && timeForJiShi > 4f)
        {
            // The factor falls linearly from 1.0 at 4 s to 0.2 at 12 s; at 8 s it is 1.4 - 0.8 =
            // 0.6.
            mat.SetColor(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70928), startColor * (1.4f - timeForJiShi * 0.1f));
            flare.transform.position += new UnityEngine.Vector3(0f, 0.0001f, 0f) * UnityEngine.Time.deltaTime;
        }
        else if (timeForJiShi >= 9f)
        {
            // Runs only once the timer reaches 12 s, since 4 to 12 s takes the first branch, and
            // then every frame after.
            flare.Stop();
            smoke.Stop();
        }
        UnityEngine.Vector3 position = base.transform.position;
        // Keeps x and z, lifting only y back to 0.
        if (position.y < 0f)
        {
            base.transform.position = new UnityEngine.Vector3(base.transform.position.x, 0f, base.transform.position.z);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnCollisionEnter(UnityEngine.Collision other)
    {
        // Once attached, later collisions are ignored.
        if (base.transform.parent != null)
        {
            return;
        }
        UnityEngine.GameObject rootGameObjectFormChild = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
        if (!rootGameObjectFormChild.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294)))
        {
            return;
        }
        UnityEngine.Vector3 rootPosition = rootGameObjectFormChild.transform.position;
        if (!(UnityEngine.Mathf.Abs(rootPosition.x - base.transform.position.x) < 0.045f))
        {
            return;
        }
        base.transform.SetParent(rootGameObjectFormChild.transform);
        // Kinematic so physics stops moving it while it follows the parent.
        base.transform.GetComponent<UnityEngine.Rigidbody>().isKinematic = true;
        base.transform.localPosition = new UnityEngine.Vector3(base.transform.localPosition.x, 0.0316f, 0f);
    }
}
