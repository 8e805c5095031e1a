/// <summary>
/// Each frame, once the object has more than three children and has not yet switched, it looks up a
/// child by a fixed name, caching it once found. From then on, deltaTime accumulates; after more
/// than one second that child is reparented under the second body found in Awake and scaled to
/// 0.04. The second body is then shown, the first body is hidden, and the switch flag is set. After
/// that the second body rises 0.0004 local units per frame, so the rate follows the frame rate.
/// Starting from y 0, it passes 0.12 after about 300 frames, and then the whole object is
/// destroyed.
/// </summary>
public class _ShaBuGuoLv_S : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject gmeBody;

	private UnityEngine.GameObject gmeBodyShouJin;

	private UnityEngine.GameObject canZha;

	private bool isJiYa;

	private float timeJiShi;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public _ShaBuGuoLv_S()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Awake()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39190));
		gmeBodyShouJin = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141080));
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (base.transform.childCount > 3 && !isJiYa)
		{
			if (canZha == null)
			{
				UnityEngine.Transform canZhaTransform = base.transform.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(141120));
				if (canZhaTransform != null)
				{
					canZha = canZhaTransform.gameObject;
				}
			}
			if (canZha != null)
			{
				timeJiShi += UnityEngine.Time.deltaTime;
				if (timeJiShi > 1f)
				{
					canZha.transform.SetParent(gmeBodyShouJin.transform);
					canZha.transform.localScale = new UnityEngine.Vector3(0.04f, 0.04f, 0.04f);
					gmeBodyShouJin.SetActive(true);
					gmeBody.SetActive(false);
					isJiYa = true;
				}
			}
		}
		if (isJiYa)
		{
			gmeBodyShouJin.transform.localPosition += new UnityEngine.Vector3(0f, 0.0004f, 0f);
			if (gmeBodyShouJin.transform.localPosition.y > 0.12f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
