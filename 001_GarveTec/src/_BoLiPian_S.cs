/*
 * Registers a glass slide in the shared Lab3D registry and keeps it following whatever container
 * it is linked to. Awake builds its LabObject record (identity, physics flags, movement limits, a
 * one-entry menu, a child transform control and one link point) and adds it to Lab3D.labObjs.
 * Start reapplies the captured pose and clamps it. Each Update first adapts to a linked chemistry
 * container: it swaps between the body and child meshes when the container is inverted or tilted,
 * copies the container's rotation and picks a scale from the container's name. It then refreshes
 * link points, moves to the link and clamps position and velocity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class _BoLiPian_S : MonoBehaviour
{
	// 本body版本
	private LabObject labObj;

	// 被关联物体
	private LabObjectChem linkedByLabObj;

	// 位置微调
	private float linkTopos;

    private void Awake()
	{
	//基本设置
		labObj = new LabObject();
		labObj.type = "玻璃片一型";
		labObj.prefabName = "工程文件/预制体/工具类/玻璃片一型";
		// The counter is read and then incremented, so showName uses ObjNameNO - 1 to get the same
		// number; a counter of 5 gives type + "5" for both names and leaves the counter at 6.
		gameObject.name = labObj.type + Lab3D.ObjNameNO++;
		labObj.name = gameObject.name;
		labObj.showName = labObj.type + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.gmeObj = this.gameObject;
		labObj.mass = 1f;
		labObj.isKinematic = false;
		labObj.isUseGravity = false;
		labObj.isRigidbody = false;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = false;

		// Start reapplies this captured pose, so transform changes made between Awake and Start
		// are discarded.
		labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

		// Rigidbody settings replace the defaults above only when the component exists; otherwise
		// isRigidbody stays false and Start leaves physics alone.
		if (GetComponent<Rigidbody>() != null)
		{
			Rigidbody rigid = labObj.gmeObj.GetComponent<Rigidbody>();
			labObj.isKinematic = rigid.isKinematic;
			labObj.isUseGravity = rigid.useGravity;
			labObj.mass = rigid.mass;
			labObj.isRigidbody = true;
		}

		// 约束碰撞体运动
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// The position limits are the desktop bounds pulled in by 0.1 on x and 0.08 on z at both
		// ends, while y keeps the desktop bounds unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.1f, Lab3D.labScene.desktopMin.y,
			Lab3D.labScene.desktopMin.z + 0.08f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.1f, Lab3D.labScene.desktopMax.y,
			Lab3D.labScene.desktopMax.z - 0.08f);
		// Vertical velocity may range from -10 to 0, and x and z are held between 0 and 0.
		labObj.limitMinVelocity = new Vector3(0, -10, 0);
		labObj.limitMaxVelocity = new Vector3(0, 0, 0);

		// 菜单
		labObj.isMenuEnable = true;
		//存在实验菜单则显示菜单
		labObj.labMenu = new LabMenu();
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.strMenu[0] = "玻璃片一型";
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.iCount = 1;
		labObj.labMenu.menuPosition = new Vector3(30, 30, 0);


        // 子物体变换
        Lab3D.TranslateControl tranCtrl;
        tranCtrl = new Lab3D.TranslateControl();
        // This assumes the prefab has a child at index 0; Update uses the same child as the
        // alternate collider and mesh.
        tranCtrl.gameObject = transform.GetChild(0).gameObject;
        tranCtrl.type = 3;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.rotate = Vector3.zero;
        Lab3D.tranCtrls.Add(tranCtrl);


        Lab3D.LinkToProperty l2p = new Lab3D.LinkToProperty();
        l2p.position = new Vector3(0.00f, 0.00f, 0.00f);
        l2p.linkNameSW = "关联_玻璃片";
        l2p.linkType = "同液体";
        labObj.linkToPropertys.Add(l2p);
        // LinkToProperty must be a reference type, because UpdateLinkToPropertys assigns its
        // fields inside a foreach loop; so these settings still reach the entry already added to
        // the list.
        l2p.yRevType = 1;
        l2p.rangeMin.y = 0f;
        Lab3D.AddTCBoxA(labObj, "TCBoxA");
        // 加入对象
        Lab3D.labObjs.Add(labObj);
    }

	private void Start()
    {
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset before Rotate so the saved Euler angles are applied absolutely instead
		// of being added to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	private void Update()
    {
		if (labObj.linkedTos.Count != 0)
		{
			for (int i = 0; i < labObj.linkedTos.Count; i++)
			{
				// Skips entries whose target no longer exists, is not a chemistry container or is
				// not linked at a point named with the link prefix.
				if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) == null)
					continue;
				// The cast gives null for lab objects that are not LabObjectChem, and this field
				// is overwritten for each entry.
				linkedByLabObj = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) as LabObjectChem;
				if (linkedByLabObj == null)
					continue;
				if (!labObj.linkedTos[i].linkNameSW.StartsWith("关联容器"))
					continue;

				// Swaps to the child mesh when the container is inverted or tilted, and back when
				// it is upright again.
				if ((linkedByLabObj.labRongQi.isDaoZhi || linkedByLabObj.labRongQi.isQingDao) && GetComponent<BoxCollider>().enabled)
				{
					// The body collider's enabled flag serves as the state marker, so each swap
					// happens once per change instead of every frame.
					GetComponent<BoxCollider>().enabled = false;
					GetComponent<MeshRenderer>().enabled = false;
					transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
					transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
				}
				else if (!linkedByLabObj.labRongQi.isDaoZhi && !linkedByLabObj.labRongQi.isQingDao && !GetComponent<BoxCollider>().enabled)
				{
					GetComponent<BoxCollider>().enabled = true;
					GetComponent<MeshRenderer>().enabled = true;
					transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
					transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
				}

				// On a rotation mismatch, the stored x offset is laid along the container's tilted
				// x axis; for example, linkTopos 0.02 at z = 90° gives the offset (0, 0.02, 0).
				if (transform.eulerAngles != linkedByLabObj.gmeObj.transform.eulerAngles)
				{
					transform.eulerAngles = linkedByLabObj.gmeObj.transform.eulerAngles;
					float angleZ = linkedByLabObj.gmeObj.transform.eulerAngles.z * Mathf.PI / 180f;
					Lab3D.LinkedTo linkTo = labObj.linkedTos[i];
					linkTo.relativePosition = new Vector3(Mathf.Cos(angleZ), Mathf.Sin(angleZ), 0f) * linkTopos;
				}
				else
				{
					// While the rotations match, the x distance to the container's link point is
					// recorded for use at the next tilt.
					linkTopos = transform.position.x - linkedByLabObj.gmeObj.transform.Find("关联点").position.x;
				}

				// The first container whose name matches sets the scale and breaks the loop, so
				// later links are skipped that frame; names that do not match keep the current
				// scale and the loop goes on.
				if (linkedByLabObj.name.StartsWith("水槽"))
				{
					transform.localScale = new Vector3(0.05f, 0.003f, 0.05f);
					break;
				}
				else if (linkedByLabObj.name.StartsWith("容器二型"))
				{
					transform.localScale = new Vector3(0.06f, 0.003f, 0.05f);
					break;
				}
				else if (linkedByLabObj.name.StartsWith("漏斗"))
				{
					transform.localScale = new Vector3(0.075f, 0.003f, 0.075f);
					break;
				}
				else if (linkedByLabObj.name.StartsWith("集气瓶"))
				{
					transform.localScale = new Vector3(0.095f, 0.003f, 0.095f);
					break;
				}
			}
		}

		// Link points are refreshed before the move, and again after clamping, so the stored link
		// position matches the final position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// 拖动更新
	/// </summary>
	public void UpdateLinkByPropertys()
    {
	}
	/// <summary>
	/// 更新关联点
	/// </summary>
	public void UpdateLinkToPropertys()
    {
		// Both branches store the object's world position, so every link point sits at zero
		// offset.
		foreach (Lab3D.LinkToProperty l2p in labObj.linkToPropertys)
		{
			switch (l2p.linkNameSW)
			{
				case "关联_玻璃片":
					    l2p.position = this.labObj.gmeObj.transform.position;
							break;
                    default:
                            l2p.position = this.labObj.gmeObj.transform.position;
                            break;
            }
        }
	}
	/// <summary>
	/// 更新关联位置
	/// </summary>
	public void UpdateTransFormForLink()
	{
		// On the Player layer with mouseState 1, link positioning is skipped and the object stays
		// where it is.
		if (gameObject.layer == LayerMask.NameToLayer("Player") && Lab3D.mouseState == 1)
        {
			return;
        }

		foreach(Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
			// Each link of another type overwrites the full position with its anchor plus offset,
			// so with several such links the last one wins.
			if (linkTo.linkType != "同Z轴")
			{
				labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Player") || labObj.linkedTos.Count == 1)
			{
				GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
			}
        }
	}
}
