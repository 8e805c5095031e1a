/*
 * Sets up a fixed chemistry lab scene and keeps it in a controlled state. Start configures the
 * camera and background, gives the scene its titles and notes, and finds the lab objects matching
 * the three inspector GameObjects. It disables their menus, fills them with chemicals and starts
 * the particle effect. Each frame, Update holds the beaker's temperature and pressure and, in one
 * mouse state, keeps loose objects inside a bounded area. CXSY restarts the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_040_S : MonoBehaviour 
{
	public GameObject gmeP;
	public GameObject gmeP4;
	public GameObject gmeShaoBei;
	public ParticleSystem ShuiZhengQi;

	LabObjectChem LabP;
	LabObjectChem LabP4;
	LabObjectChem LabShaoBei;

	void Start () 
    {
        Lab3D.labScene.backGroundColor1=new Color (80/255f,80/255f, 80/255f, 1f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0,0.2373635f,0);
		Lab3D.labScene.initCameraPosition1 = new Vector3 (0,0.2373635f,-0.8736347f);

		Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;

		Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera> (),1);
		Lab3D.currentSceneName = "CaoZuoShiYan";

		Lab3D.currentSceneTitleName="铜与浓硝酸反应(锥形瓶)";
		Lab3D.currentSceneNotesName = "不同气体在空气中颜色不同，中间拉开玻璃板时二氧化氮已经扩散开了，故破坏了冷热气体的对流，内管中的气体冷却。";
		Lab3D.titleNamePY = "PEP(色拉油) & PEP(色拉油)";

		// Objects are matched by GameObject reference; the "as" cast leaves the field null if the
		// object is not a LabObjectChem.
		foreach (LabObject LO in Lab3D.labObjs) 
		{
			if (LO.gmeObj == gmeP) {
				LO.isMenuEnable = false;
				LabP = LO as LabObjectChem;
				LabP.chemContainer.AddYP (const_name.YZ, 3);
			}
			if (LO.gmeObj == gmeP4) {
				LO.isMenuEnable = false;
				LabP4 = LO as LabObjectChem;
				LabP4.chemContainer.AddYP (const_name.cu, 3);
				LabP4.chemContainer.AddYP(chemScriptName.N2, 0.25f);
			}
			if(LO.gmeObj== gmeShaoBei)
			{
				LO.isMenuEnable = false;
				LabShaoBei = LO as LabObjectChem;
				// Unlike the AddYP calls above, this amount is given in grams, and the beaker
				// starts dissolving at a slow reaction speed.
				LabShaoBei.chemContainer.AddYP_By_g(const_name.cu, 300);
                LabShaoBei.chemContainer.isDissolving=true;
                LabShaoBei.chemContainer.fanYingSpeed = 0.01f;
				LabShaoBei.chemContainer.wendu=80;
            }
		}

		Lab3D.mouseState=(int)const_Lab3D.ModelState.JianCi;
		ShuiZhengQi.Play ();
	}
	void Update () 
    {
        // These are reapplied every frame, so anything else that changes them is overridden.
        LabShaoBei.chemContainer.wendu=80;
		LabShaoBei.chemContainer.fPa=Lab3D.standardAP;
		if(Lab3D.mouseState==1)
		{
			foreach (LabObject LO in Lab3D.labObjs) 
			{
				// Only root-level objects on the chemical layer are clamped.
				if (LO.gmeObj.layer!=LayerMask.NameToLayer(Lab3D.chemName)) {
					continue;
				}
				if (LO.gmeObj.transform.parent != null) {
					continue;
				}
				float minX = -0.41f;
				float maxX = 0.22f;
				float maxY = 0.5f;
				// "QiNang_Air" must be tested before "QiNang", since both prefixes match it.
				if (LO.gmeObj.name.StartsWith("QiNang_Air"))
				{
					minX = -0.45f;
					maxX = 0.26f;
				}
				else if (LO.gmeObj.name.StartsWith("DaoQiGuan"))
				{
					minX = -0.45f;
					maxX = 0.11f;
				}
				else if (LO.gmeObj.name.StartsWith("QiNang"))
				{
					minX = -0.3f;
				}
				Vector3 v3=LO.gmeObj.transform.position;
				// With the default range, an x of 0.3 becomes 0.22. The y value is only capped
				// above, at 0.5.
				if(v3.x>maxX)
				{
					LO.gmeObj.transform.position = new Vector3 (maxX, LO.gmeObj.transform.position.y, LO.gmeObj.transform.position.z);
				}
				else if(v3.x<minX)
				{
					LO.gmeObj.transform.position = new Vector3 (minX, LO.gmeObj.transform.position.y, LO.gmeObj.transform.position.z);
				}
				if(LO.gmeObj.transform.position.y>maxY)
				{
					LO.gmeObj.transform.position = new Vector3 (LO.gmeObj.transform.position.x, maxY, LO.gmeObj.transform.position.z);
				}
			}
        }
	}

	public void CXSY()
	{
		// Clears links and resets shared state so the reloaded scene runs Start from scratch.
		Lab3D.RemoveAllLinkeds();    
            Lab3D.Init1();
            SceneManager.LoadScene("CaoZuoShiYan");
    }

	void OnDisable()
	{
        Lab3D.labScene.minCameraPosition1 = new Vector3(-3, -0.6F, -8.5F);
        Lab3D.labScene.maxCameraPosition1 = new Vector3(3, 1.2f, 2.6f);
	}
}
