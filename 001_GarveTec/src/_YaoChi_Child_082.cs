/// <summary>
/// Records in the parent chm_YaoChi_S_082's CollideByYaoChi which other lab object's root is
/// touching this child's trigger, and clears it when that same root leaves. Start caches the parent
/// component that both trigger handlers read and write.
/// </summary>
public class _YaoChi_Child_082 : UnityEngine.MonoBehaviour
{
	private chm_YaoChi_S_082 yaochi;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Start()
	{
		yaochi = transform.parent.GetComponent<chm_YaoChi_S_082>();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerEnter(UnityEngine.Collider other)
	{
		// Only the first object is kept; others are ignored until it leaves.
		if (yaochi.CollideByYaoChi != null)
		{
			return;
		}
		if (other.gameObject.name == "Vial(28ml)=ChemObj°ÖıĹẫ_082")
		{
			return;
		}
		LabObjectChem labObject = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem;
		if (labObject == null)
		{
			return;
		}
		// Contact with the parent's own lab object is ignored.
		if (labObject.gmeObj == transform.parent.gameObject)
		{
			return;
		}
		yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerExit(UnityEngine.Collider other)
	{
		if (yaochi.CollideByYaoChi == null)
		{
			return;
		}
		// Exits by other objects leave the recorded one in place.
		if (yaochi.CollideByYaoChi != Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
		{
			return;
		}
		yaochi.CollideByYaoChi = null;
	}
}
