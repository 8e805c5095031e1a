/*
 * Sets up a clamp-like lab object and, while something is linked to it, tilts and slides it
 * according to the linked container's temperature. Awake builds and registers a LabObjectChem with
 * movement limits and one link point. Start looks up a target object by name prefix. Each frame,
 * Update reads the linked container's temperature, and while it is rising it tilts the object,
 * moves it toward the target's x, and may speed up the reaction. It then runs the shared link and
 * position correction pipeline.
 */
using UnityEngine;
using System;

public class chm_chu_039_ShiGuanJia : MonoBehaviour
{
	private GameObject JiaZiRight;
	private GameObject JiaZiLeft;

	private LabObjectChem labObj;
	private GameObject MainObject;
	private GameObject LinkedByShiGuan;
	private GameObject jiuJingDeng;
	private float oldWenDu=20;
	private float newWenDu=20;
	private bool isFired=false;

	private void Awake ()
	{
		JiaZiRight=Lab3D.GetChildGameObjectByName(this.gameObject,"DaoQiJia07");
		JiaZiLeft=Lab3D.GetChildGameObjectByName(this.gameObject,"DaoQiJia08");
		
		LinkedByShiGuan=Lab3D.GetChildGameObjectStartsWith(this.gameObject,"W039_Right");

		//-----------------------------------------------------------------------------
		labObj = new LabObjectChem();

		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30, 0, 0);

		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];

		labObj.labMenu.strMenu[0] = "TC_chu_039_Reset";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 2;

		this.gameObject.name="W039_LabObj"+Lab3D.ObjNameNO++;

		labObj.intDates.Add(0);
		labObj.floatDates.Add(0);
		labObj.floatDates.Add(0);

		labObj.isMenuEnable = true;
		labObj.isFreeObject = true;

		labObj.limitEZType = 2;
		labObj.isUseGravity=false;

		labObj.limitMinVelocity = new Vector3(0,0,0);
		labObj.limitMinAngleVelocity = new Vector3(0,0,0);

		labObj.limitMaxEulerAngles = new Vector3(60, 0, 360);
		labObj.limitMinEulerAngles = new Vector3(0, 0, -60);

		labObj.limitEXType=2;
		labObj.limitEYType=2;
		labObj.limitEZType=2;
		labObj.limitAVXType=2;
		labObj.limitAVYType=2;
		labObj.limitAVZType=0;

		labObj.limitVXType=1;
		labObj.limitVYType=1;
		labObj.limitVZType=1;

		labObj.isCastShadows=true;

		labObj.limitPXType=2;
		labObj.limitPYType=2;
		labObj.limitPZType=2;

		// Keeps the object's position within the desktop bounds of the current scene.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x,Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z);
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z);

		labObj.isRigidbody = false;
		labObj.isKinematic=false;
		labObj.isSeparateXZ=false;
		labObj.showName="TC_chm_039_d01"+(Lab3D.ObjNameNO-1);

		labObj.parentName=string.Empty;
		labObj.name=this.gameObject.name;

		labObj.gmeObj=this.gameObject;

		labObj.scale0=this.gameObject.transform.localScale;
		labObj.eulerAngles0=this.transform.eulerAngles;
		labObj.position0=this.transform.position;

		//------------------------------------------
		Lab3D.LinkByProperty linkByProperty=new Lab3D.LinkByProperty();

		//左右
		linkByProperty.rangeMax.x=0.03f;
		linkByProperty.rangeMin.x=-0.03f;

		//上下
		linkByProperty.rangeMax.y=0.03f;
		linkByProperty.rangeMin.y=-0.03f;

		//前后
		linkByProperty.rangeMax.z=0.03f;
		linkByProperty.rangeMin.z=-0.03f;

		linkByProperty.maxLinkCount=1;

		linkByProperty.linkNameSW="W039_Right";

		linkByProperty.linkType="TC_chm_039_d01";

		labObj.linkByPropertys.Add(linkByProperty);

		//-----------------------------------------------------------------------------
		Lab3D.labObjs.Add(labObj);
		Lab3D.AddTCBoxA(labObj,"TC_chm_039_d01");
	}

	private void Start ()
	{
		// Start runs after every Awake of objects in the loaded scene, so their registered labObjs
		// can already be found here. If several names match, the last one wins; if none match,
		// jiuJingDeng stays null.
		foreach(LabObject lb in Lab3D.labObjs)
		{
			if(lb.gmeObj.name.StartsWith("W039_小烧瓶"))
			{
				jiuJingDeng=lb.gmeObj;
			}
		}
	}

	// Update is called once per frame
	private void Update ()
	{
		if(labObj.linkedBys.Count==0)
		{
			if(JiaZiLeft.transform.localEulerAngles.y!=0)
			{
				JiaZiLeft.transform.localEulerAngles=new Vector3(0,90,0);
			}
		}
		else
		{
			if(JiaZiLeft.transform.localEulerAngles.y!=82)
			{
				JiaZiLeft.transform.localEulerAngles=new Vector3(0,82,0);
			}

			// Only the first linker is read; maxLinkCount is 1.
			LabObjectChem linkedChem=Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid) as LabObjectChem;

			// A reading of exactly 20 is not carried into oldWenDu, so the previous baseline is
			// kept. For example, readings 20, 25, 25 give old 20, then 25, so isFired is true and
			// then false.
			if(newWenDu!=20)
			{
				oldWenDu=newWenDu;
			}

			newWenDu=linkedChem.chemContainer.wendu;

			//加热
			if(newWenDu>oldWenDu)
			{
				isFired=true;
			}
			else if(newWenDu==500)
			{
				isFired=true;
			}
			else
			{
				isFired=false;
			}

			Debug.Log(isFired);

			if(isFired)
			{
				// Steps 0.05 per frame toward the target's x and may overshoot it by less than one
				// step. Each step also forces z to 0.
				if(this.gameObject.transform.position.x<jiuJingDeng.transform.position.x)
				{
					this.gameObject.transform.position=new Vector3(this.transform.position.x+0.05f,
					                                               this.transform.position.y,
					                                               0);
				}

				this.transform.localEulerAngles=new Vector3(0,0,-30);
				// Unity reads a local z of -30 back as 330, so 330 is what gets stored.
				labObj.floatDates[0]=this.transform.localEulerAngles.z;

				// Colour change and reaction speed apply only if the container holds that item and
				// has reached 50 degrees.
				if(linkedChem.chemContainer.GetYPIndex("金属镁带(03027)")!=-1 && newWenDu>=50)
				{
					iTween.ColorTo(Lab3D.GetChildGameObjectByName(linkedChem.gmeObj, "W042_8_Liquid"),
									new Color(0.612f, 0.4f, 0.612f, 0.395f), 2.0f);
					linkedChem.chemContainer.fanYingSpeed=0.1f;
				}
			}
			else
			{
				this.transform.localEulerAngles=Vector3.zero;
				labObj.floatDates[0]=this.transform.localEulerAngles.z;
			}
		}

		// The link properties are refreshed again after the position and velocity fixes, so they
		// match the final transform for this frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	//关联属性更新
	public void UpdateLinkByPropertys()
	{
		// Linkers follow the W039_Right child's position and this object's z tilt.
		labObj.linkByPropertys[0].position=LinkedByShiGuan.transform.position;
		labObj.linkByPropertys[0].eulerAngles.z=this.gameObject.transform.localEulerAngles.z;
	}

	//关联属性更新
	public void UpdateLinkToPropertys()
	{
	}

	public void UpdateTransFormForLink()
	{
		//鼠标左键按下未抬起，后面listLinkTo移动时，会导致和光标一起移动
		if(this.gameObject.layer==LayerMask.NameToLayer("InHand") && Lab3D.mouseState==1)
		{
			return;
		}
		
		foreach(Lab3D.LinkedTo linkTo in labObj.linkedTos)
		{
			GameObject linkGmeObj=null;
			
			// Links of any other type snap this object to the linked point plus its stored offset.
			if(linkTo.linkType!="TC_chm_039_d01")
			{
				labObj.gmeObj.transform.position=linkTo.linkByProperty.position+linkTo.relativePosition;
				
				continue;
			}
			
			// A link of this object's own type is applied only while held or when it is the only
			// link, and only the z coordinate is copied.
			if(labObj.gmeObj.layer!=LayerMask.NameToLayer("InHand") && labObj.linkedTos.Count!=1)
			{
				continue;
			}
			
			if(Lab3D.FindLabObjectByGuid(linkTo.guid)!=null)
			{
				linkGmeObj=Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
				
				labObj.gmeObj.transform.position=new Vector3(labObj.gmeObj.transform.position.x,
				                                             labObj.gmeObj.transform.position.y,
				                                             linkGmeObj.transform.position.z);
			}
		}
	}
}
